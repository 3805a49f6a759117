/*
 * Animates a cat and its speech bubble with DOTween sequences: Start raises the cat to maxY and
 * pops the bubble in, while StoryAnimColupse, reached through the lazily found static Instance,
 * shrinks the bubble and lowers the cat.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StoryPopUpAnim :MonoBehaviour
{
	public Transform speechBubble, cat;
	Sequence sq;
	public float maxY, minY, temporaryY, popUptime;
	static StoryPopUpAnim instance;
	public static StoryPopUpAnim Instance{
		get{
			if (instance == null) {
						instance = FindObjectOfType<StoryPopUpAnim> ();
						return instance;
				}
				else {
						return instance;
				}
		}

	}

	void Start ()
	{
			// A duration of zero or less is replaced by 1 s so the cat's rise takes visible time.
			if (popUptime <= 0)
					popUptime = 1;
			StoryAnimSequence ();

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void StoryAnimSequence ()
	{
		sq = DOTween.Sequence ();

		sq.Append (cat.DOMoveY (maxY, popUptime));
		sq.Append (speechBubble.DOScale (new Vector3 (1, 1, 1), 0.2f));

		sq.Append (speechBubble.DOPunchScale (new Vector3 (0.5f, 0.5f, 1), 0.25f, 2, 0));
		sq.Append (speechBubble.DOShakeRotation (0.5f, 20, 4, 0));
	}

	public void StoryAnimColupse ()
	{
		sq = DOTween.Sequence ();
	
		sq.Append (speechBubble.GetChild (0).DOScale (Vector3.zero, 0.3f));
		sq.Append (speechBubble.DOPunchScale (new Vector3 (0.5f, 0.5f, 1), 0.25f, 2, 0));
		sq.Append (speechBubble.DOScale (Vector3.zero, 0.4f));

		// The cat drops in two steps, first to temporaryY and then to minY.
		sq.Append (cat.DOMoveY (temporaryY, 0.3f));
		sq.Append (cat.DOMoveY (minY, 0.4f));
	}
}
