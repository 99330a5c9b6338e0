/// <summary>
/// Mutable grid coordinate. Add and Sub change this point in place and also return a separate copy
/// of the result.
/// </summary>
public class EvalPoint {

	public int x;
	public int y;

	public EvalPoint() {
		this.x 	= 0;
		this.y 	= 0;
	}

	public EvalPoint(int x, int y) {
		this.x = x;
		this.y = y;
	}

	public EvalPoint(EvalPoint point) {
		this.x = point.x;
		this.y = point.y;
	}

	public EvalPoint Add(EvalPoint point) {
		this.x += point.x;
		this.y += point.y;
		return new EvalPoint(this.x, this.y);
	}

	public EvalPoint Sub(EvalPoint point) {
		this.x -= point.x;
		this.y -= point.y;
		return new EvalPoint(this.x, this.y);
	}

	public void Prt(string prt) {
		UnityEngine.Debug.Log (prt + ": x= " + this.x + " y= " + this.y);
	}

}
