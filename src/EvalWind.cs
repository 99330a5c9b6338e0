/// <summary>
/// Builds the four headings used by the contour walk, each with its unit step and the left and
/// right offsets tested from the cell it reaches; codes 0 to 3 run east, north, west, south.
/// </summary>
public class EvalWind {

	public EvalDirection east_dir;
	public EvalDirection north_dir;
	public EvalDirection west_dir;
	public EvalDirection south_dir;

	public EvalPoint east;
	public EvalPoint north;
	public EvalPoint west;
	public EvalPoint south;

	public EvalWind() {

		this.east 			= new EvalPoint( 1, 0);
		this.north 			= new EvalPoint( 0, 1);
		this.west 			= new EvalPoint(-1, 0);
		this.south 			= new EvalPoint( 0,-1);

		this.east_dir 		= new EvalDirection(0, this.east, new EvalPoint( 0, 0), new EvalPoint( 0,-1));
		this.north_dir 		= new EvalDirection(1, this.north, new EvalPoint(-1, 0), new EvalPoint( 0, 0));
		this.west_dir 		= new EvalDirection(2, this.west, new EvalPoint(-1,-1), new EvalPoint(-1, 0));
		this.south_dir 		= new EvalDirection(3, this.south, new EvalPoint( 0,-1), new EvalPoint(-1,-1));

	}
}
