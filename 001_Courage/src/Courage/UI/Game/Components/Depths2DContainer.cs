/*
 * Serializable set of scene transforms whose Z positions serve as depth layers. For example,
 * bosses are placed at Bosses' Z, and crawling and flying enemies at Girl's Z minus 0.01.
 */
using System;
using UnityEngine;

namespace Courage.UI.Game.Components
{
	[Serializable]
	public class Depths2DContainer
	{
		public Transform BlackBackground;
		public Transform GrannyKusokC;
		public Transform GrannyKusokB;
		public Transform GrannyKusokA;
		public Transform Bosses;
		public Transform Wallpapers;
		public Transform BloodyHands;
		public Transform Pictures;
		public Transform Clocks;
		public Transform HospitalFarestDropCountersEdgeBehindStairs;
		public Transform Handrails;
		public Transform Stairs;
		public Transform BloodyHandsOnStairs;
		public Transform ClocksOnStairs;
		public Transform TvsOnStairs;
		public Transform Girl;
		public Transform CogwheelGroupOnStairs;
		public Transform HospitalFarestDropCountersEdge;
		public Transform HospitalNearestDropCountersEdge;
		public Transform ForegroundVignette;
	}
}
