/*
 * Drives the logo's show and hide animation over seven parts. Start, and again AnimateLogo, shrink
 * every part to near-zero scale. AnimateLogo then stops running tweens and pops the parts in at
 * staggered delays. When the rainbow is in, AnimateRainbow starts its idle clip and endless
 * punches on rainbow and cloud. ReverseLogoAnimation plays the reverse clip and shrinks four of
 * the parts away.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour
{
	[SerializeField]private GameObject Cloud;
	[SerializeField]private GameObject Rainbow;
	[SerializeField]private GameObject Submarine;
	[SerializeField]private GameObject Bubbles;
	[SerializeField]private GameObject LittleLabel;
	[SerializeField]private GameObject RainbowLabel;
	[SerializeField]private GameObject SubmarineLabel;

	private void Start()
	{
		// Every part stays hidden at near-zero scale until AnimateLogo pops it in.
		Cloud.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Rainbow.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Submarine.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Bubbles.transform.localScale = new Vector2(0.0001f, 0.0001f);
		LittleLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
		RainbowLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
		SubmarineLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
	}

	public void AnimateLogo()
	{
		// Stopping first lets AnimateLogo run again, for example when the menu reopens after a
		// dialog, without old looping punches or hide tweens fighting the new ones.
		iTween.Stop(Cloud);
		iTween.Stop(Rainbow);
		iTween.Stop(Submarine);
		iTween.Stop(Bubbles);
		iTween.Stop(LittleLabel);
		iTween.Stop(RainbowLabel);
		iTween.Stop(SubmarineLabel);

		Cloud.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Rainbow.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Submarine.transform.localScale = new Vector2(0.0001f, 0.0001f);
		Bubbles.transform.localScale = new Vector2(0.0001f, 0.0001f);
		LittleLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
		RainbowLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
		SubmarineLabel.transform.localScale = new Vector2(0.0001f, 0.0001f);
		// Order of appearance is cloud 0 s, rainbow 0.25, little label 0.5, rainbow label 0.75,
		// submarine 0.85, submarine label 1.0, bubbles 1.1, each taking 0.25 s.
		iTween.ScaleTo(Cloud, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		// The tween runs on Rainbow, so oncompletetarget sends the AnimateRainbow callback to this
		// script instead.
		iTween.ScaleTo(Rainbow, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.25f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack",
			"oncomplete",
			"AnimateRainbow",
			"oncompletetarget",
			gameObject
		}));
		iTween.ScaleTo(LittleLabel, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.5f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		iTween.ScaleTo(RainbowLabel, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.75f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		iTween.ScaleTo(SubmarineLabel, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			1f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		iTween.ScaleTo(Submarine, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			0.85f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
		iTween.ScaleTo(Bubbles, iTween.Hash(new object[]
		{
			"x",
			1f,
			"y",
			1f,
			"delay",
			1.1f,
			"time",
			0.25f,
			"easetype",
			"easeOutBack"
		}));
	}

	public void ReverseLogoAnimation()
	{

	    Rainbow.GetComponent<tk2dSpriteAnimator>().Play("reverse_idle");

		// The three labels have their tweens stopped but are not shrunk below, so they keep the
		// scale they had.
		iTween.Stop(Cloud);
		iTween.Stop(Rainbow);
		iTween.Stop(Submarine);
		iTween.Stop(Bubbles);
		iTween.Stop(LittleLabel);
		iTween.Stop(RainbowLabel);
		iTween.Stop(SubmarineLabel);
		// Reverse order is bubbles at 0 s, submarine 0.1, rainbow 0.25 and cloud 0.3, so
		// everything is gone after 0.55 s.
		iTween.ScaleTo(Cloud, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0.3f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
		iTween.ScaleTo(Rainbow, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0.25f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
		iTween.ScaleTo(Submarine, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0.1f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
		iTween.ScaleTo(Bubbles, iTween.Hash(new object[]
		{
			"x",
			0.0001f,
			"y",
			0.0001f,
			"delay",
			0f,
			"time",
			0.25f,
			"easetype",
			"easeInBack"
		}));
	}

	private void AnimateRainbow()
	{
		Rainbow.GetComponent<tk2dSpriteAnimator>().Play("idle");

	    // Both punches loop until iTween.Stop is called on the object, as AnimateLogo and
	    // ReverseLogoAnimation do before they start new tweens.
	    iTween.PunchScale(Rainbow, iTween.Hash(new object[]
		{
			"x",
			.15f,
			"y",
			.35f,
			"time",
			1.5f,
			"delay",
			1.5f,
			"easetype",
			iTween.EaseType.easeInOutElastic,
			"looptype",
			iTween.LoopType.loop
		}));
	    iTween.PunchScale(Cloud, iTween.Hash(new object[]
		{
			"x",
			.1f,
			"y",
			.1f,
			"time",
			1.5f,
			"delay",
			1.5f,
			"easetype",
			iTween.EaseType.easeInOutElastic,
			"looptype",
			iTween.LoopType.loop
		}));
	}

	private void Update()
	{
	}
}
