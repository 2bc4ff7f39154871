/*
 * Builds, at Start, a popup of link buttons attached to this object's UIButton: a full-screen
 * overlay, a container anchored above or below the button, one icon button per entry of urls, and
 * alpha and scale tweens. Clicking the button toggles between Open and Close, clicking the overlay
 * closes the popup, and clicking an icon closes it and opens that icon's URL. The showing flag
 * guards both methods, so the tweens and the BackButton action stack stay paired. urls and sprites
 * are parallel arrays read by the same index.
 */
using UnityEngine;

/// <summary>
/// Create a dropdown list connected to a button.
/// </summary>

[RequireComponent(typeof(UIButton))]
public class UIFollowUs : MonoBehaviour
{
	public ListSide popupSide;
	#region Logic
	[HideInInspector]
	public bool	showing;
	
	UIButton btnShowList;
	UIButton fade;
	UIWidget container;
	UIButton[] btns;
	TweenAlpha ta, ta2;
	TweenScale ts;

	[Range(0, 2)]
	public float popupWidth = 1;

	public Color colorTint = new Color(1, 1, 1, 1);
	
	void Start(){
		btnShowList = GetComponent<UIButton>();
		btnShowList.tweenTarget.GetComponent<UIWidget>().depth = 0;
		UIAtlas followUsArt = Resources.Load("FollowUs/FollowUsArt", typeof(UIAtlas)) as UIAtlas;

		#region Darken
		//Darken overlay widget
		fade = NGUITools.AddChild<UIButton>(gameObject);
		fade.defaultColor = fade.hover = fade.pressed = fade.disabledColor = colorTint;
		fade.duration = 0;
		NGUITools.AddMissingComponent<BoxCollider>(fade.gameObject);
		//Darken overlay sprite
		UISprite fadeSprite = NGUITools.AddMissingComponent<UISprite>(fade.gameObject);
		fadeSprite.depth = -1;
		fadeSprite.autoResizeBoxCollider = true;
		// Anchored to the first UIRoot with 5 pixels of overhang on each side, so the overlay
		// covers the whole screen.
		fadeSprite.SetAnchor(UIRoot.list[0].transform);
		fadeSprite.leftAnchor.Set(0, -5);
		fadeSprite.rightAnchor.Set(1, 5);
		fadeSprite.bottomAnchor.Set(0, -5);
		fadeSprite.topAnchor.Set(1, 5);
		fadeSprite.ResetAnchors();
		fadeSprite.atlas = followUsArt;
		fadeSprite.spriteName = "fade";
		fadeSprite.alpha = 0;
		#endregion
		
		#region Background
		container = NGUITools.AddChild<UIWidget>(gameObject);
		container.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
		// With the aspect ratio locked to width, the height is five times the width, so each icon
		// band of 0.2 of the height is square.
		container.aspectRatio = .2f;
		container.pivot = popupSide == ListSide.Top ? UIWidget.Pivot.BottomLeft : UIWidget.Pivot.TopLeft;
		container.leftAnchor.target = container.rightAnchor.target = btnShowList.tweenTarget.transform;
		// Centres the container on the button: popupWidth 1 gives anchors 0 and 1 (the button's
		// width), 2 gives -0.5 and 1.5, and 0 collapses it.
		container.leftAnchor.Set(.5f*(1 - popupWidth), 0);
		container.rightAnchor.Set(.5f*(1 + popupWidth), 0);
		if (popupSide == ListSide.Top){
			container.bottomAnchor.target = btnShowList.tweenTarget.transform;
			container.bottomAnchor.Set(1, 0);
			// Only one vertical edge is anchored; the other follows from the aspect ratio.
			container.topAnchor.target = null;
		}
		else{
			container.topAnchor.target = btnShowList.tweenTarget.transform;
			container.topAnchor.Set(0, 0);
			container.bottomAnchor.target = null;
		}
		container.ResetAnchors();
		container.transform.localScale = new Vector3(0, 0, 1);
		container.alpha = 0;
		#endregion
		
		#region Register list of buttons
		//Creating button fill opened list
		btns = new UIButton[urls.Length];
		for (int i=0; i<btns.Length; i++){
			btns[i] = NGUITools.AddChild<UIButton>(container.gameObject);
			btns[i].defaultColor = btns[i].hover = btns[i].pressed = btns[i].disabledColor = colorTint;
			NGUITools.AddMissingComponent<BoxCollider>(btns[i].gameObject);
			UISprite iconSprite = NGUITools.AddMissingComponent<UISprite>(btns[i].gameObject);
			iconSprite.atlas = followUsArt;
			iconSprite.spriteName = sprites[i];
			btns[i].normalSprite = sprites[i];
			iconSprite.depth = 1;
			iconSprite.color = colorTint;
			iconSprite.topAnchor.target = iconSprite.bottomAnchor.target = iconSprite.leftAnchor.target = iconSprite.rightAnchor.target = container.transform;
			// Each icon takes a band of 0.2 of the container's height. For Top, i = 0 spans 1.0 to
			// 1.2 and i = 5 spans 0 to 0.2. For Bottom, i = 0 spans -0.2 to 0 and i = 5 spans 0.8
			// to 1.0.
			iconSprite.topAnchor.Set(.2f*(popupSide == ListSide.Bottom ? i : 6-i), 0);
			iconSprite.bottomAnchor.Set(.2f*(popupSide == ListSide.Bottom ? i-1 : 5-i), 0);
			iconSprite.leftAnchor.Set(0, 0);
			iconSprite.rightAnchor.Set(1, 0);
			iconSprite.autoResizeBoxCollider = true;
			iconSprite.ResetAnchors();
			// Pointing tweenTarget at the icon makes the button's colour states act on its own
			// sprite.
			btns[i].tweenTarget = iconSprite.gameObject;
		}
		
		#endregion

		#region Animations
		//Opening back animations
		ta = NGUITools.AddMissingComponent<TweenAlpha>(container.gameObject);
		ta.enabled = false;
		ta.from = 0; ta.to = 1;
		ta.duration = .3f;
		ts = NGUITools.AddMissingComponent<TweenScale>(container.gameObject);
		ts.enabled = false;
		ts.from = new Vector3(0, 0, 1);
		ts.to   = new Vector3(1, 1, 1);
		ts.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		ts.duration = .3f;
		//Darkend background
		fade.tweenTarget = null;
		ta2 = NGUITools.AddMissingComponent<TweenAlpha>(fade.gameObject);
		ta2.enabled = false;
		ta2.from = 0; ta2.to = 1;
		ta2.duration = .3f;
		#endregion

		#region OnButtonClick events
		// Set replaces any listeners already on the list.
		EventDelegate.Set(btnShowList.onClick, delegate {
			if (!showing) Open();
			else Close();
		});

		EventDelegate.Set(fade.onClick, delegate {
			Close();
		});

		for (int i=0; i<urls.Length; i++){
			// Copying i gives each closure its own index; capturing the loop variable would give
			// every icon the final value.
			int j = i;
			EventDelegate.Set(btns[j].onClick, delegate{
				Close();
				Application.OpenURL(urls[j]);
			});
		}
		#endregion
	}
	
	public void Open(){
		if (showing) return;
		fade.GetComponent<BoxCollider>().enabled = true;
		showing = true;
		ta.Play();
		ta2.Play();
		ts.Play();
		// Registers Close with BackButton; Close removes the last action, and the showing guards
		// match each push with one removal.
		BackButton.AddAction(()=>Close());
	}
	
	public void Close(){
		if (!showing) return;
		fade.GetComponent<BoxCollider>().enabled = false;
		showing = false;
		ta.PlayReverse();
		ta2.PlayReverse();
		ts.PlayReverse();
		BackButton.RemoveLastAction();
	}
	#endregion
	
	readonly string[] urls 		= {	//0
								"http://www.samplestudio.example",
								"https://www.facebook.com/SampleStudioApps/",
								"https://twitter.com/SampleStudioApps",
								"https://soundcloud.com/samplestudioapps",
								"http://www.youtube.com/channel/SampleStudioChannel",
								"https://instagram.com/samplestudio_official/"};
	readonly string[] sprites	= {
								"logo-cyrcle",
								"mp-fb",
								"mp-twitter",
								"mp-soundcloud",
								"mp-youtube",
								"mp-instagram"
	};

	//Posible side for list opening
	public enum ListSide : int {Top, Bottom};
}
