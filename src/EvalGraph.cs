/*
 * Turns a flat array of heights into a grid of signs (1 high, -1 low, 0 flat), then labels each
 * connected high or low patch as a surface by flood fill. The signs grid is overwritten in place
 * with surface ids, which HasPointInSurface later reads, so SearchRegions must run before contours
 * are traced. SetSurfaceContours then traces each surface's outline and logs the summed step
 * counts.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvalGraph {

	/************************
	 * Graph constructor
	 ************************/

	public EvalGraph(float[] vertices, int sideX, int sideY) {

		this.vertices 	= vertices;
		this.sideX 		= sideX;
		this.sideY 		= sideY;

		this.signs 		= new int[sideX, sideY];
		for(int i = 0; i < vertices.Length; i++) {
			// Heights are scaled by 10000 and split at ±6, so 0.0007 becomes 1 and 0.0006 stays 0;
			// index i maps to column i % sideX, row i / sideX.
			if(this.vertices[i] * this.Z_SCALE > 6) {
				this.signs[i%sideX, i/sideX] = 1;
			}
			else if(this.vertices[i] * this.Z_SCALE < -6) {
				this.signs[i%sideX, i/sideX] = -1;
			}
			else {
				this.signs[i%sideX, i/sideX] = 0;
			}
		}

		this.surfaces 	= new List<EvalSurface>();

	}

	/*************************************
	 * Graph member values and functions
	 *************************************/

	private int[,] signs;
	private float[] vertices;
	private int sideX;
	private int sideY;
	public List<EvalSurface> surfaces;
	private int surface_id;

	private float Z_SCALE = 10000f;
	private List<int[]> old_limits;


	/*************************************
	 * Search and classify regions 
	 *************************************/


	public void SearchRegions() {

		// Ids start at 2 so they never clash with the sign values still in the grid.
		surface_id = 2;

		EvalPoint startPoint;

		for(int r = 0; r < sideX; r++) {
			for(int c = 0; c < sideY; c++) {

				int side_sign = this.signs[r, c];

				// Filled cells hold an id of 2 or more and are skipped, so each patch is filled
				// once.
				if(side_sign == 1 || side_sign == -1) {
					startPoint = new EvalPoint(r, c);
					this.FloodFill(startPoint, side_sign, surface_id);
					surface_id++;
				}

			}

		}
		Debug.Log ("Graph:SearchRegions End. Surface ID: " + surface_id);
	}

	public List<EvalPoint> FloodLimits(EvalPoint point, int z, EvalSurface surface) {

		EvalPoint[] offsets = new EvalPoint[]{ 	new EvalPoint( 1,  0),
												new EvalPoint(-1,  0),
												new EvalPoint( 0,  1),
												new EvalPoint( 0, -1)};

		List<EvalPoint> limits = new List<EvalPoint>();
		foreach(EvalPoint o in offsets) {
			EvalPoint p = new EvalPoint(point);
			p.x += o.x;
			p.y += o.y;
			if(p.x >= 0 && p.x < sideX && p.y >= 0 && p.y < sideY) {
				// A matching neighbour is relabelled at once, which keeps it from being queued
				// twice.
				if(this.signs[p.x, p.y] == z) {
					this.signs[p.x, p.y] = this.surface_id;
					surface.vertices.Add(p);
					limits.Add(p);
				}
			}
		}
		return limits;
	}

	public void FloodFill(EvalPoint p, int z, int surface_id) {

		EvalSurface surface 	= new EvalSurface(z, surface_id, p, this);
		this.signs[p.x, p.y] 	= surface_id;
		surfaces.Add (surface);
		List<EvalPoint> limits 	= this.FloodLimits(p, z, surface);
		// Expands ring by ring from the cells found in the previous pass until none are new.
		while(limits.Count > 0){
			List<EvalPoint> old_limits = new List<EvalPoint>(limits);
			limits.Clear();
			foreach(EvalPoint l in old_limits) {
				List<EvalPoint> new_limits = FloodLimits (l, z, surface);
				foreach(EvalPoint pt in new_limits) {
					limits.Add (pt);
				}
			}
		}

	}

	public void SetSurfaceContours() {

		//Level of evaluation
		int steps = 1;						//Total Horizontal ; Vertical

		int diam 			= steps * 2 + 1; 
		int[,] contours_sum = new int[diam,diam];

		foreach(EvalSurface surface in this.surfaces) {
			// Surfaces under 20 cells are not traced and keep an empty path.
			if(surface.vertices.Count >= 20) {
				surface.SearchContour();
				int[,] contourtest = surface.EvalPath(steps);
				for(int i = 0; i < diam; i++) {
					for(int j = 0; j < diam; j++) {
						contours_sum[i,j] += contourtest[i, j];
					}
				}
			}
		}
		Debug.Log ("Global Evaluation:");
		string prt_cont = string.Empty;
		for(int i = 0; i < diam; i++) {
			for(int j = 0; j < diam; j++) {
				prt_cont += contours_sum[i,j].ToString() + " ";
			}
			Debug.Log (prt_cont);
			prt_cont = string.Empty;
		}

	}
	//***************** Support Methods ***************************

	public bool HasPointInSurface(EvalPoint point, EvalSurface surface) {
		bool result = false;
		if(point.x >= 0 && point.x < this.sideX 
		   && point.y >= 0 && point.y < this.sideY) {
			result = this.signs[point.x, point.y] == surface.surface_id;
		}
		return result;
	}


}
