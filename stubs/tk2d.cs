// Stand-in for the 2D Toolkit sprite package (tk2d): a small working replacement with the members the
// game uses. Nothing is drawn; an animator plays a clip for its length, then calls AnimationCompleted.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float length = 0.5f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip { name = "default" };
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	float playedFor;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }

	public void Play()
	{
		Play(DefaultClip);
	}

	public void Play(string name)
	{
		Play(new tk2dSpriteAnimationClip { name = name });
	}

	void Play(tk2dSpriteAnimationClip clip)
	{
		CurrentClip = clip;
		Playing = true;
		playedFor = 0;
	}

	void Update()
	{
		if (!Playing)
		{
			return;
		}
		playedFor += Time.deltaTime;
		if (playedFor >= CurrentClip.length)
		{
			Playing = false;
			if (AnimationCompleted != null)
			{
				AnimationCompleted(this, CurrentClip);
			}
		}
	}
}
