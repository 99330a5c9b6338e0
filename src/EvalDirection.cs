/// <summary>
/// A compass heading for the contour walk: name is its code, value the step it takes, and left and
/// right the offsets, from the cell reached, that decide the next turn. TurnLeft and TurnRight move
/// the code a quarter turn counterclockwise or clockwise; an unknown code gives 0, east.
/// </summary>
public class EvalDirection {

	public int name;
	public EvalPoint value;
	public EvalPoint left;
	public EvalPoint right;

	public EvalDirection (int name, EvalPoint value, EvalPoint left, EvalPoint right) {
		this.value = value;
		this.left = left;
		this.right = right;
		this.name = name;
	}

	public int Turn(int val) { return val; }

	public int TurnLeft() {
		int nextcode = 0;
		switch(name) {
			case 0:		//EAST
				nextcode = EvalSurface.NORTHint;
				break;
			case 1:		//NORTH
				nextcode = EvalSurface.WESTint;
				break;
			case 2:		//WEST
				nextcode = EvalSurface.SOUTHint;
				break;
			case 3:		//SOUTH
				nextcode = EvalSurface.EASTint;
				break;
		}
		return nextcode;
	}

	public int TurnRight() {
		int nextcode = 0;
		switch(name) {
			case 0:		//EAST
				nextcode = EvalSurface.SOUTHint;
				break;
			case 1:		//NORTH
				nextcode = EvalSurface.EASTint;
				break;
			case 2:		//WEST
				nextcode = EvalSurface.NORTHint;
				break;
			case 3:		//SOUTH
				nextcode = EvalSurface.WESTint;
				break;
		}
		return nextcode;
	}

}
