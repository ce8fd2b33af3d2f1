/*
 * Adds no behaviour of its own: constructor and StartUp only forward to AnimationCompleted2D.
 */
using UnityEngine;
using System;

public class TouchBaseDestroy: AnimationCompleted2D {

	public TouchBaseDestroy():base() {}

	public override void StartUp(Vector3 pos, Action animaend = null ){
		base.StartUp (pos,animaend);
	}
}
