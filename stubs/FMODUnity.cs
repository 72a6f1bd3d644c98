// Stand-in for FMOD's StudioEventEmitter: no sound; it keeps whether it plays, its timeline position and its parameters.
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
	public class StudioEventEmitter : Component
	{
		public bool playing;
		public int timelinePosition;
		public Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void Play() => playing = true;
		public void SetTimelinePosition(int position) => timelinePosition = position;
		public void SetParameter(string name, float value) => parameters[name] = value;
	}
}
