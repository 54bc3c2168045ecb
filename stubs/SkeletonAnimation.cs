// Replaces Spine's SkeletonAnimation (skeleton animation player): a small working replacement written from its callers in src/.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	/// <summary>Remembers each track's current animation and whether it loops.</summary>
	public class AnimationState
	{
		readonly Dictionary<int, (string name, bool loop)> tracks = new Dictionary<int, (string name, bool loop)>();

		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			tracks[trackIndex] = (animationName, loop);
		}

		/// <summary>The track's current animation name, or null if none was set.</summary>
		public string GetCurrent(int trackIndex)
		{
			return tracks.TryGetValue(trackIndex, out var track) ? track.name : null;
		}

		public bool GetLoop(int trackIndex)
		{
			return tracks.TryGetValue(trackIndex, out var track) && track.loop;
		}
	}
}

[RequireComponent(typeof(Renderer))]
public class SkeletonAnimation : MonoBehaviour
{
	// A property, so each copy made by Instantiate gets its own state rather than sharing one.
	public Spine.AnimationState state { get; } = new Spine.AnimationState();
}
