/*
 * Scores surface contours by how often their paths step in each direction, either from the folded
 * counts of an EvalScoreGrain or from one-step horizontal and vertical totals.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvalScore {

	private EvalGraph graph;

	private int _verti;
	private int _horiz;
	public int h;
	public int v;
	public int ne;
	public int nw;

	public List<EvalContourMeasure> measures;

	public EvalScore(EvalGraph graph) {
		this.graph 	= graph;
		this._verti = 0;
		this._horiz = 0;
		this.measures = new List<EvalContourMeasure>();
	}

	public void LevelOne() {
		EvalScoreGrain scoregrain = new EvalScoreGrain(graph.surfaces, 1);
		scoregrain.Build();

		//minimize horizontal
		var min_h = scoregrain.folded_directions[2, 0];
		// After folding at grain 1, cell [2,0] counts east plus west steps and [1,1] north plus
		// south steps.
		var max_v = scoregrain.folded_directions[1, 1];
		Debug.Log ("Score for Max Vertical: " + (max_v - min_h));

		//minimize vertical
		Debug.Log ("Score for Max Horizont: " + (min_h - max_v));

		//Score for Even Horiz and Vert
		var mismatch = Mathf.Abs (max_v - min_h);
		// Both counts minus their difference: 30 horizontal and 20 vertical give 30 + 20 - 10 =
		// 40, twice the smaller count.
		Debug.Log ("Max H + V & Even: " + (min_h + max_v - mismatch));
	}

	public void LevelTwo() {

		//Check the foldings
		EvalScoreGrain scoregrain = new EvalScoreGrain(graph.surfaces, 2);
		scoregrain.Build();

		// At grain 2, [4,0] is a net 2 sideways, [2,2] a net 2 up or down, [3,1] the (1,1)
		// diagonal and [1,1] the (-1,1) diagonal, each with its opposite.
		h = scoregrain.folded_directions[4, 0];
		v = scoregrain.folded_directions[2, 2];
		ne = scoregrain.folded_directions[3, 1];
		nw = scoregrain.folded_directions[1, 1];

		Debug.Log ("Vertical: " + v);
		Debug.Log ("Horizont: " + h);
		Debug.Log ("N - East: " + ne);
		Debug.Log ("N - West: " + nw);

	}

	public int MaxVerti() {
		SetGlobalLevel1Measures ();
		return _verti;
	}

	public int MaxHoriz() {
		SetGlobalLevel1Measures ();
		return _horiz;
	}

	public int MaxVertiHoriz() {
		SetGlobalLevel1Measures ();
		var mismatch = Mathf.Abs (_verti - _horiz);
		return _verti + _horiz - mismatch;
	}

	public void SetGlobalLevel1Measures() {
		// store values in properties
		if (_horiz == 0 && _verti == 0) {
			int v = 0;
			int h = 0;
			foreach(EvalSurface surface in this.graph.surfaces) {
				if(surface.vertices.Count >= 20) {
					int[,] contour = surface.CountDirectionsOld(1);
					h += contour[0,1] + contour[2,1];
					v += contour[1,0] + contour[1,2];
					_verti = v;
					_horiz = h;
				}
			}
		}
	}
	public void LevelOneOld() {
		Debug.Log ("Max Vertical    : " + MaxVerti());
		Debug.Log ("Max Horizontal  : " + MaxHoriz());
		Debug.Log ("Max H + V + even: " + MaxVertiHoriz());
	}

}
