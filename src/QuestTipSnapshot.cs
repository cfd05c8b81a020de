/*
 * Plays a timed reveal of a snapshot: the canvas fades in behind white, the front white fades out,
 * a short pause follows, and then the snapshot glides and scales onto the tip button while the
 * back white fades and the object switches off. Awake caches the child images, the snapshot's
 * starting pose and the button. Show resets the visuals, captures the button's target pose and
 * starts the sequence. Update advances one state per duration, and SetState restarts the timer for
 * each state.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestTipSnapshot : MonoBehaviour
{
	protected enum State
	{
		Off,
		Delay,
		FlashIn,
		FlashOut,
		Still,
		ZoomFade
	}

	protected Image WhiteBack;
	protected Image WhiteFront;
	protected RectTransform Snapshot;
	protected CanvasGroup cg;
	protected RectTransform Button;
	protected Vector3 fromPos;
	protected Vector3 fromScale;
	protected Vector3 toPos;
	protected Vector3 toScale;

	protected State state;
	protected float timer;

	public float FLASH_IN_DURATION = 0.30f;
	public float FLASH_OUT_DURATION = 0.60f;
	public float STILL_DURATION = 0.20f;
	public float ZOOM_DURATION = 0.70f;

	public void Hide()
	{
		SetState(State.Off);
	}

	public void Show(float delay = 0)
	{
		gameObject.SetActive(true);

		cg.alpha = 0;
		WhiteBack.SetAlpha(1);
		WhiteFront.SetAlpha(1);

		Snapshot.anchoredPosition = fromPos;
		Snapshot.localScale = fromScale;

		// Reparenting under this transform keeps the button's world position, so its
		// anchoredPosition can be read in this object's space before the original parent is
		// restored.
		Transform p = Button.parent;
		Button.SetParent(transform);
		toPos = Button.anchoredPosition;
		Button.SetParent(p);
		toScale = Button.localScale;

		SetState(State.FlashIn);
		// Must follow SetState, which zeroes the timer. For example, a delay of 0.5 with the 0.3
		// flash-in ends flash-in 0.8 seconds after Show.
		timer = -delay;
	}

	public void Awake()
	{
		WhiteBack = GameUtils.FindDeepChild(gameObject, "WhiteBack").GetComponent<Image>();
		WhiteFront = GameUtils.FindDeepChild(gameObject, "WhiteFront").GetComponent<Image>();
		Snapshot = GameUtils.FindDeepChild(gameObject, "TipSnapshotSlime").GetComponent<RectTransform>();
		cg = GetComponent<CanvasGroup>();

		fromPos = Snapshot.anchoredPosition;
		fromScale = Snapshot.localScale;
		Button = GameUtils.FindDeepChild(GameUtils.FindDeepChild(GameObject.Find("Canvas"), "QuestTipButtonPanel"), "TipButtonSlime").GetComponent<RectTransform>();

		SetState(State.Off);
	}

	public void Update()
	{
		timer += Time.deltaTime;

		switch (state)
		{
		case State.FlashIn:
			cg.alpha = Easings.Apply(0, 1, timer, FLASH_IN_DURATION);
			if (timer >= FLASH_IN_DURATION)
			{
				// The quest manager is told the preview finished once the canvas is fully visible,
				// before the white layers fade.
				QuestManager.Instance.OnPreviewPlayFinish();
				SetState(State.FlashOut);
			}
			break;
		case State.FlashOut:
			WhiteFront.SetAlpha(Easings.Apply(1, 0, timer, FLASH_OUT_DURATION));
			if (timer >= FLASH_OUT_DURATION)
			{
				SetState(State.Still);
			}
			break;
		case State.Still:
			if (timer >= STILL_DURATION)
			{
				SetState(State.ZoomFade);
			}
			break;
		case State.ZoomFade:
			// Position, scale and back-white fade share the zoom timer, but each uses a different
			// easing curve.
			WhiteBack.SetAlpha(Easings.Apply(1, 0, timer, ZOOM_DURATION, EaseFunc.CubicEaseIn));
			Snapshot.anchoredPosition = Easings.Apply(fromPos, toPos, timer, ZOOM_DURATION, EaseFunc.SineEaseOut);
			Snapshot.localScale = Easings.Apply(fromScale, toScale, timer, ZOOM_DURATION, EaseFunc.SineEaseInOut);
			if (timer >= ZOOM_DURATION)
			{
				Hide();
			}
			break;
		}
	}

	protected void SetState(State state)
	{
		this.state = state;
		timer = 0;
		gameObject.SetActive(state != State.Off);
		if (Snapshot != null)
		{
			// The snapshot stays hidden only during flash-in, so it first appears as the front
			// white fades out.
			Snapshot.gameObject.SetActive(state != State.FlashIn);
		}
	}
}
