/*
 * Draws a three-part thought bubble above a character's head and shows a desire icon or a growing
 * "Zzzzz" label inside it. ShowDesire is static and only sets shared static flags and the desire
 * number. Update then reads them each frame and works in a fixed order: instant collapse, head
 * lookup, grow, idle wobble, then shrink. Growing walks state from 0 to 2, inflating cloud 1, 2
 * and 3 in turn, and hiding walks it back from 2 to 0. A sprite whose atlas is null counts as not
 * yet shown, so each step knows to reset its scale to zero first.
 */
using System;
using UnityEngine;

public class CloudController : MonoBehaviour
{
	/// <summary>
	/// Members run from 0 to 4 in order; Update draws the Z label for 4 (Sleep) and an icon sprite
	/// for any other nonzero number.
	/// </summary>
	private enum des
	{
		Hide,
		Shower,
		Game,
		Food,
		Sleep
	}

	public UIAtlas cloudAtlas;

	[HideInInspector]
	public UISprite cloud1;

	[HideInInspector]
	public UISprite cloud2;

	[HideInInspector]
	public UISprite cloud3;

	[HideInInspector]
	public UISprite desire;

	[HideInInspector]
	public GameObject cloudCollection;

	[HideInInspector]
	public GameObject head;

	[HideInInspector]
	public UILabel zLabel;

	/// <summary>
	/// Rate in full sizes per second: at 12, each cloud goes from zero to full in 1/12 s.
	/// </summary>
	private float animSpeed = 12f;

	/// <summary>
	/// Current and previous wobble targets for each cloud, starting at the full sizes the grow
	/// phase reaches.
	/// </summary>
	private Vector2 cloud1Size = new Vector2(37f, 36f);

	private Vector2 cloud1SizeOld = new Vector2(37f, 36f);

	private Vector2 cloud2Size = new Vector2(84f, 71f);

	private Vector2 cloud2SizeOld = new Vector2(84f, 71f);

	private Vector2 cloud3Size = new Vector2(182f, 139f);

	private Vector2 cloud3SizeOld = new Vector2(182f, 139f);

	/// <summary>
	/// These are static so ShowDesire can drive the animation without an instance reference, which
	/// means every instance shares them.
	/// </summary>
	private static bool isShowing;

	private static bool isHideing;

	private static bool isShowDesire;

	private static bool isCollaps;

	/// <summary>
	/// Number shown in the bubble: 4 gives the Z label, and other nonzero values pick sprite
	/// "cloud_icon_" plus the number.
	/// </summary>
	private static int numbDesire;

	/// <summary>
	/// Seconds since the last wobble redraw; it also briefly holds each random factor.
	/// </summary>
	private float curentTime;

	private float printTime;

	/// <summary>
	/// Index of the cloud the grow or shrink phase is working on, from 0 to 2.
	/// </summary>
	private static int state;

	private static bool needFindHead = true;

	/// <summary>
	/// When idle, a positive number starts growing. When the bubble is fully shown, a positive
	/// number wipes and regrows it, and anything else starts the shrink. The number is stored last
	/// in every case.
	/// </summary>
	public static void ShowDesire(int desireIdent)
	{
		if (!isShowDesire)
		{
			if (!isShowing && !isHideing)
			{
				if (desireIdent > 0)
				{
					isShowing = true;
				}
			}
			else
			{
				// A request during grow or shrink wipes the bubble instantly next frame; a new bubble
				// only appears if isShowing was already set, and a hide request stops the growing.
				isCollaps = true;
				isShowing = isShowing && desireIdent > 0;
			}
		}
		else if (desireIdent > 0)
		{
			isCollaps = true;
			isShowing = true;
		}
		else
		{
			isHideing = true;
			numbDesire = 0;
		}
		numbDesire = desireIdent;
	}

	/// <summary>
	/// Makes the next Update search for the head object again and reposition the bubble.
	/// </summary>
	public static void FindEnderSHead()
	{
		needFindHead = true;
	}

	private void Start()
	{
		// Every named object must exist when Start runs, because GetComponent is called directly
		// on each Find result.
		cloudCollection = GameObject.Find("CloudCollection");
		cloud1 = GameObject.Find("Cloud_1").GetComponent<UISprite>();
		cloud2 = GameObject.Find("Cloud_2").GetComponent<UISprite>();
		cloud3 = GameObject.Find("Cloud_3").GetComponent<UISprite>();
		desire = GameObject.Find("Desire").GetComponent<UISprite>();
		zLabel = GameObject.Find("ZLabel").GetComponent<UILabel>();
	}

	private void Update()
	{
		// Runs first so that a regrow requested alongside it starts this same frame from state 0,
		// with all atlases cleared.
		if (isCollaps)
		{
			desire.atlas = null;
			zLabel.text = string.Empty;
			cloud1.atlas = null;
			cloud2.atlas = null;
			cloud3.atlas = null;
			state = 0;
			isShowDesire = false;
			isHideing = false;
			isCollaps = false;
		}
		// Tries three head names in turn and sets a position for each. If none is found, head
		// stays null and the position is the last one tried, (70, 50).
		if (needFindHead)
		{
			head = null;
			head = GameObject.Find("Head");
			cloudCollection.transform.localPosition = new Vector3(70f, 150f, 1f);
			if (head == null)
			{
				head = GameObject.Find("Head 1");
				cloudCollection.transform.localPosition = new Vector3(70f, -40f, 1f);
			}
			if (head == null)
			{
				head = GameObject.Find("Head 2");
				cloudCollection.transform.localPosition = new Vector3(70f, 50f, 1f);
			}
		}
		if (needFindHead)
		{
			needFindHead = false;
		}
		if (isShowing)
		{
			switch (state)
			{
			case 0:
				if (cloud1.atlas == null)
				{
					cloud1.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
					cloud1.atlas = cloudAtlas;
					cloud1.spriteName = "cloud_1";
				}
				// Each frame adds the full size times deltaTime*animSpeed. At 60 fps that is
				// 37*0.2 = 7.4 per step, so cloud 1 is full after about five frames. Only x is
				// compared with the target.
				cloud1.gameObject.transform.localScale = new Vector3(cloud1.gameObject.transform.localScale.x + 37f * (Time.deltaTime * animSpeed), cloud1.gameObject.transform.localScale.y + 36f * (Time.deltaTime * animSpeed), 1f);
				if (cloud1.gameObject.transform.localScale.x >= 37f)
				{
					state++;
				}
				break;
			case 1:
				if (cloud2.atlas == null)
				{
					cloud2.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
					cloud2.atlas = cloudAtlas;
					cloud2.spriteName = "cloud_2";
				}
				cloud2.gameObject.transform.localScale = new Vector3(cloud2.gameObject.transform.localScale.x + 84f * (Time.deltaTime * animSpeed), cloud2.gameObject.transform.localScale.y + 71f * (Time.deltaTime * animSpeed), 1f);
				if (cloud2.gameObject.transform.localScale.x >= 84f)
				{
					state++;
				}
				break;
			case 2:
				if (cloud3.atlas == null)
				{
					cloud3.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
					cloud3.atlas = cloudAtlas;
					cloud3.spriteName = "cloud_3";
				}
				cloud3.gameObject.transform.localScale = new Vector3(cloud3.gameObject.transform.localScale.x + 182f * (Time.deltaTime * animSpeed), cloud3.gameObject.transform.localScale.y + 139f * (Time.deltaTime * animSpeed), 1f);
				// State is not incremented here, so it stays at 2, which is where the shrink phase
				// starts.
				if (cloud3.gameObject.transform.localScale.x >= 182f)
				{
					isShowing = false;
					isShowDesire = true;
				}
				break;
			}
		}
		if (isShowDesire)
		{
			// Every half second, each cloud gets a new random target around its full size: cloud 1
			// within ±20 %, cloud 2 within ±10 %, cloud 3 within ±5 %. The previous targets are
			// kept for the steps below.
			if (curentTime >= 0.5)
			{
				cloud1SizeOld = cloud1Size;
				cloud2SizeOld = cloud2Size;
				cloud3SizeOld = cloud3Size;
				curentTime = UnityEngine.Random.Range(0.8f, 1.2f);
				cloud1Size = new Vector2(37f * curentTime, 36f * curentTime);
				curentTime = UnityEngine.Random.Range(0.9f, 1.1f);
				cloud2Size = new Vector2(84f * curentTime, 71f * curentTime);
				curentTime = UnityEngine.Random.Range(0.95f, 1.05f);
				cloud3Size = new Vector2(182f * curentTime, 139f * curentTime);
				curentTime = 0f;
			}
			// Each frame the scale moves by the gap between the old and new targets times
			// 2*deltaTime, so by the next redraw it has moved by the whole gap. For example,
			// targets 37 and 40.7 shift x by 3.7 in total.
			if (cloud1Size.x < cloud1SizeOld.x)
			{
				cloud1.gameObject.transform.localScale = new Vector3(cloud1.gameObject.transform.localScale.x + (cloud1SizeOld.x - cloud1Size.x) * (Time.deltaTime * 2f), cloud1.gameObject.transform.localScale.y + (cloud1SizeOld.y - cloud1Size.y) * (Time.deltaTime * 2f), 1f);
			}
			else
			{
				cloud1.gameObject.transform.localScale = new Vector3(cloud1.gameObject.transform.localScale.x - (cloud1Size.x - cloud1SizeOld.x) * (Time.deltaTime * 2f), cloud1.gameObject.transform.localScale.y - (cloud1Size.y - cloud1SizeOld.y) * (Time.deltaTime * 2f), 1f);
			}
			if (cloud2Size.x < cloud2SizeOld.x)
			{
				cloud2.gameObject.transform.localScale = new Vector3(cloud2.gameObject.transform.localScale.x + (cloud2SizeOld.x - cloud2Size.x) * (Time.deltaTime * 2f), cloud2.gameObject.transform.localScale.y + (cloud2SizeOld.y - cloud2Size.y) * (Time.deltaTime * 2f), 1f);
			}
			else
			{
				cloud2.gameObject.transform.localScale = new Vector3(cloud2.gameObject.transform.localScale.x - (cloud2Size.x - cloud2SizeOld.x) * (Time.deltaTime * 2f), cloud2.gameObject.transform.localScale.y - (cloud2Size.y - cloud2SizeOld.y) * (Time.deltaTime * 2f), 1f);
			}
			if (cloud3Size.x < cloud3SizeOld.x)
			{
				cloud3.gameObject.transform.localScale = new Vector3(cloud3.gameObject.transform.localScale.x + (cloud3SizeOld.x - cloud3Size.x) * (Time.deltaTime * 2f), cloud3.gameObject.transform.localScale.y + (cloud3SizeOld.y - cloud3Size.y) * (Time.deltaTime * 2f), 1f);
			}
			else
			{
				cloud3.gameObject.transform.localScale = new Vector3(cloud3.gameObject.transform.localScale.x - (cloud3Size.x - cloud3SizeOld.x) * (Time.deltaTime * 2f), cloud3.gameObject.transform.localScale.y - (cloud3Size.y - cloud3SizeOld.y) * (Time.deltaTime * 2f), 1f);
			}
			Vector3 vector = cloud3.gameObject.transform.localScale;
			curentTime += Time.deltaTime;
			if (numbDesire != 0 && numbDesire != 4)
			{
				// The sprite is set once per showing, since collapse and shrink clear the atlas.
				// The Z label is emptied in case a sleep bubble came before.
				if (desire.atlas == null)
				{
					zLabel.text = string.Empty;
					desire.atlas = cloudAtlas;
					desire.spriteName = "cloud_icon_" + numbDesire;
				}
				// Keeps the icon at 85 by 87 while cloud 3 is 182 by 139; at half width (91) the
				// icon is 42.5 wide.
				desire.gameObject.transform.localScale = new Vector3(vector.x / 182f * 85f, vector.y / 139f * 87f, 1f);
			}
			if (numbDesire == 4)
			{
				if (desire.atlas != null)
				{
					desire.atlas = null;
				}
				// One more Z is added every 0.2 s, up to five. Each check needs the previous text,
				// so at most one step happens per frame. At 1.5 s the label clears and the cycle
				// restarts.
				if (printTime > 0.2f && zLabel.text == string.Empty)
				{
					zLabel.text = "Z";
				}
				if (printTime > 0.4f && zLabel.text == "Z")
				{
					zLabel.text = "Zz";
				}
				if (printTime > 0.6f && zLabel.text == "Zz")
				{
					zLabel.text = "Zzz";
				}
				if (printTime > 0.8f && zLabel.text == "Zzz")
				{
					zLabel.text = "Zzzz";
				}
				if (printTime > 1f && zLabel.text == "Zzzz")
				{
					zLabel.text = "Zzzzz";
				}
				if (printTime > 1.5f)
				{
					zLabel.text = string.Empty;
					printTime = 0f;
				}
				printTime += Time.deltaTime;
				zLabel.gameObject.transform.localScale = new Vector3(vector.x / 182f * 45f, vector.y / 139f * 45f, 1f);
			}
		}
		// Shrinking runs the grow order in reverse.
		if (!isHideing)
		{
			return;
		}
		switch (state)
		{
		// Case 0 is reached only after cloud 2 is gone. The shrink ends here with state left at 0,
		// ready for the next grow.
		case 0:
			cloud1.gameObject.transform.localScale = new Vector3(cloud1.gameObject.transform.localScale.x - 37f * (Time.deltaTime * animSpeed), cloud1.gameObject.transform.localScale.y - 36f * (Time.deltaTime * animSpeed), 1f);
			if (cloud1.gameObject.transform.localScale.x <= 0f)
			{
				cloud1.atlas = null;
				isHideing = false;
			}
			break;
		case 1:
			cloud2.gameObject.transform.localScale = new Vector3(cloud2.gameObject.transform.localScale.x - 84f * (Time.deltaTime * animSpeed), cloud2.gameObject.transform.localScale.y - 71f * (Time.deltaTime * animSpeed), 1f);
			if (cloud2.gameObject.transform.localScale.x <= 0f)
			{
				state--;
				cloud2.atlas = null;
			}
			break;
		case 2:
			// Content is cleared on every frame of cloud 3's shrink, and isShowDesire is dropped
			// so the wobble stops acting on the scales.
			isShowDesire = false;
			desire.atlas = null;
			zLabel.text = string.Empty;
			cloud3.gameObject.transform.localScale = new Vector3(cloud3.gameObject.transform.localScale.x - 182f * (Time.deltaTime * animSpeed), cloud3.gameObject.transform.localScale.y - 139f * (Time.deltaTime * animSpeed), 1f);
			if (cloud3.gameObject.transform.localScale.x <= 0f)
			{
				state--;
				cloud3.atlas = null;
			}
			break;
		}
	}
}
