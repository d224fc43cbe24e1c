/*
 * Six corner and top/bottom-middle placements, numbered 1 to 6, with None as 0.
 */
using UnityEngine;

public enum Alignment{
	    	None = 0,
			LeftTop =1,
			RightTop =2,
			LeftBot=3,
			RightBot=4,
			MiddleTop=5,
			MiddleBot=6
	};
