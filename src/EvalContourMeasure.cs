using System.Collections.Generic;

/// <summary>
/// Counts how often the contour moves by each (dx, dy) over grain steps; the result is a
/// (2*grain+1)-square grid centred on zero.
/// </summary>
public class EvalContourMeasure {

	public EvalContourMeasure(int grain, List<EvalPoint> path) {
		this.grain		= grain;
		this.path 		= path;
		this.len_path	= path.Count;
		this.dir_width	= (grain * 2) + 1;
		this.directions = new int[dir_width, dir_width];
	}

	public List<EvalPoint> path;
	public int grain;
	public int len_path;

	private int n_steps;
	private int dir_width;
	public  int[,] directions;


	public int[,] CountDirections() {

		n_steps = grain;

		//compare a point to another point in the path far away for n_steps
		//count the displacement we reach with the step

		for(int p = 0; p < len_path; p++) {

			EvalPoint pt 		= path[p];
			int position 		= (p + n_steps) % len_path;
			EvalPoint next_pt 	= path[position];

			int x 				= next_pt.x - pt.x;
			int y				= next_pt.y - pt.y;

			// Each offset must stay within -grain..grain, which holds while points along the path
			// move one cell per step. The index wraps, so the contour is taken as closed.
			directions[x+n_steps, y+n_steps]++;

		}
		return directions;

	}

}
