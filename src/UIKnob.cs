using UnityEngine;
using System.Collections.Generic;
using System;

public class UIKnob : MonoBehaviour {
	public Transform foreground;
	
	//Default value between 0 and 1
	[Range(0, 1)]
	public float default_value = 0;
	
	Vector3 pos;
	float _angle;

	public float min_angle = -135;
	public float max_angle = 135;
	//Sensitivity of the knob.
	public float drag_amount = 0.005f;
	
	//0 is no collider, 1 cover whole foreground sprite
	[Range(0, 1)]
	public float collider_scale = 1f;

	public List<EventDelegate> OnValueChange = new List<EventDelegate>();

	void Start() {
		SphereCollider co = this.gameObject.GetComponent<SphereCollider>();
		if(co == null) co = this.gameObject.AddComponent<SphereCollider>();
		// The collider radius is half the sprite width scaled by collider_scale, e.g. width 200
		// and scale 1 gives radius 100.
		co.radius = foreground.GetComponent<UISprite>().width/2f * collider_scale; //Needed when foreground sprite changes
		value = default_value;
	}

	public float value {
		get {
			// Maps the angle linearly to 0..1, e.g. with -135..135 an angle of 0 gives 0.5.
			return (_angle-min_angle)/(max_angle-min_angle);
		}
		set {
			// Input is clamped to 0..1 before being turned into an angle, so dragging past the
			// ends stops there.
			float angle;
			if (value < 0)
				angle = 0;
			else if (value > 1)
				angle = 1;
			else
				angle = value;
			
			this.angle = min_angle + (max_angle - min_angle)*angle;
			// Fires on every assignment, including the initial one in Start and a double tap.
			Notify();
		}
	}

	float angle {
		get {
			return _angle;
		}
		set {
			// Rotates by the difference from the stored angle, so the sprite and _angle stay in
			// step only if nothing else rotates the foreground.
			foreground.RotateAround(foreground.position, new Vector3 (0,0,1), _angle - value);
			_angle = value;
		}
	}

	//Drag on axis Y
	void OnDrag(Vector2 delta) {
		// Vertical drag only, e.g. 100 pixels up at 0.005 adds 0.5 to value.
		float delta_angle = delta.y * drag_amount;
		value += delta_angle;
	}


	//Reset to default on double tap
	void OnDoubleClick() {
		value = default_value;
	}

	//Implement change event
	void Notify() {
		if (EventDelegate.IsValid(OnValueChange)) {
			EventDelegate.Execute(OnValueChange);
		}
	}
}
