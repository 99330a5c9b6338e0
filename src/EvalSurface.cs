/*
 * Holds one flood-filled patch and traces its outline. SearchContour starts at the start cell
 * heading east; each SearchNext moves one cell, asks the graph whether the heading's left and
 * right cells belong to this surface to choose a left turn, a right turn or straight on, and
 * appends the cell to path. The walk stops on returning to the start cell about to head east.
 * CountDirectionsOld tallies the displacement between each path point and the one n_steps ahead,
 * wrapping round the closed path.
 */
using System.Collections.Generic;

public class EvalSurface {

	public static string EAST = "East";
	public static string NORTH = "North";
	public static string WEST = "West";
	public static string SOUTH = "South";

	public int level;
	public int surface_id;
	public EvalPoint start_point;
	public HashSet<EvalPoint> vertices;

	public static int NORTHint = 1;
	/// <summary>
	/// Left at its default 0, matching case 0 in the switches.
	/// </summary>
	public static int EASTint;
	public static int WESTint = 2;
	public static int SOUTHint = 3;

	public static int[] WIND_VAL;

	private EvalGraph graph;
	public List<EvalPoint> path;
	private EvalDirection step;
	private EvalWind evalWind;
	private bool running = true;

	public EvalSurface(int level, int surface_id, EvalPoint start_point, EvalGraph graph) {
		this.level 			= level;
		this.surface_id 	= surface_id;
		this.start_point 	= start_point;
		this.vertices 		= new HashSet<EvalPoint>{start_point};
		WIND_VAL 			= new int[] {EASTint, NORTHint, WESTint, SOUTHint};
		this.graph 			= graph;
		this.path 			= new List<EvalPoint>();
		this.evalWind 		= new EvalWind();
	}

	public void SearchContour() {
		step 					= evalWind.east_dir;
		EvalPoint point = new EvalPoint(start_point);
		path.Add(point);
		while (running) {
			point = SearchNext(point, step);
		}
	}

	public int Size() {
		return this.vertices.Count;
	}

	public EvalPoint SearchNext(EvalPoint point, EvalDirection direction) {

		//select current, left, and right points
		EvalPoint current 		= new EvalPoint(point);
		current.x 				+= direction.value.x; 
		current.y 				+= direction.value.y;

		EvalPoint left 			= new EvalPoint();
		left.x 					= current.x + direction.left.x; 
		left.y 					= current.y + direction.left.y;

		EvalPoint right 		= new EvalPoint();
		right.x 				= current.x + direction.right.x; 
		right.y 				= current.y + direction.right.y;

		//test 
		int nextcode 			= 0;
		// The left test wins: a left cell outside the surface turns left, else a right cell inside
		// turns right, else the heading is kept.
		if(!graph.HasPointInSurface(left, this)) {
			nextcode 			= direction.TurnLeft ();
		} else if(graph.HasPointInSurface(right, this)) {
			nextcode 			= direction.TurnRight ();
		} else {
			nextcode = direction.name;
		}
		// The start cell is not added again on return, so the path holds each cell of the loop
		// once and the wrap in CountDirectionsOld closes it.
		if (nextcode == EASTint && current.x == this.start_point.x && current.y == this.start_point.y) {
			this.running = false;
		} else {
			path.Add(current);
			this.running = true;
		}
		switch(nextcode) {
			case 0:		//EAST
				step 		= evalWind.east_dir;
				break;
			case 1:		//NORTH
				step		= evalWind.north_dir;
				break;
			case 2:		//WEST
				step		= evalWind.west_dir;
				break;
			case 3:		//SOUTH
				step		= evalWind.south_dir;
				break;
		}
		return current;
	}

	public int[,] EvalPath(int steps) {

		return CountDirectionsOld(steps);


	}

	/// <summary>
	/// Same counting as EvalContourMeasure.CountDirections; an empty path counts nothing.
	/// </summary>
	public int[,] CountDirectionsOld(int n_steps) {

		int n = path.Count;				//number of points in contour path
		int ndirs = (n_steps * 2) + 1;	//number of directions that we'll count
		int[,] directions = new int[ndirs, ndirs];

		//compare a point to another point in the path far away for n_steps
		//count the displacement we reach with the step

		for(int p = 0; p < n; p++) {

			EvalPoint pt 		= path[p];
			// With 8 points and n_steps 1, point 7 is compared with point 0; an empty path skips
			// the loop.
			int position 		= (p + n_steps) % n;
			EvalPoint next_pt 	= path[position];

			int x 				= next_pt.x - pt.x;
			int y				= next_pt.y - pt.y;

			// Each path step moves one cell, so n_steps steps stay within ±n_steps and shift into
			// indices 0 to 2 * n_steps.
			directions[x+n_steps, y+n_steps]++;

		}
		return directions;

	}

}
