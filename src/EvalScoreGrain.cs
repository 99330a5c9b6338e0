using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds direction counts over all surfaces, then folds opposite directions together so each line
/// counts once.
/// </summary>
public class EvalScoreGrain {
	//Grain scoring

	public List<EvalSurface> surfaces;

	public int grain;
	public List<EvalContourMeasure> measures;
	private int east_west;
	private int[,] sum_directions;
	public int[,] folded_directions;

	public EvalScoreGrain (List<EvalSurface> surfs, int gra) {
		this.surfaces 	= surfs;
		this.grain 		= gra;
		this.measures 	= new List<EvalContourMeasure>();
		this.east_west  = grain * 2 + 1;
		this.sum_directions = new int[east_west, east_west];
		// Folding keeps only the half with y >= 0, giving grain+1 columns.
		this.folded_directions = new int[east_west, grain + 1];
	}

	//Generates individual measures for each surface
	public void BuildMeasures() {
		foreach(EvalSurface surface in surfaces) {
			// Uses every surface, including those under 20 cells whose path was never traced and
			// so is empty; an empty path counts nothing.
			EvalContourMeasure m = new EvalContourMeasure(grain, surface.path);
			m.CountDirections();
			measures.Add(m);
		}
	}

	//Sum individual measures up in one
	public void SumMeasures() {
		foreach(EvalContourMeasure m in measures) {
			for (int x = 0; x < east_west; x++) {
				for (int y = 0; y < east_west; y++) {
					sum_directions [x, y] += m.directions [x, y];
				}
			}
		}
	}

	//Fold sumulated measures
	public void FoldMeasuresV2() {
		int[,] measure 	= this.sum_directions;
		int diam 		= this.grain;
		int x;
		int y;

		for (int i = 0; i < east_west; i++) {
			for (int j = 0; j < east_west; j++) {

				int count = measure[i, j];

				//Grain in Half
				if (j < diam || (j == diam && i < diam)) {
					x = 2 * diam - i;
					y = diam - j;
				} else {
					x = i;
					y = j - diam;
				}

				//Count Directions
				this.folded_directions [x, y] += count;

			}
		}

	}

	/// <summary>
	/// Order matters: measures must exist before summing, and sums before folding.
	/// </summary>
	public void Build() {
		this.BuildMeasures();
		this.SumMeasures();
		this.FoldMeasuresV2();
	}

}
