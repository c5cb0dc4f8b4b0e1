/*
 * Checks how the touch controller routes fingers and the mouse to on-screen controls, and how each
 * control kind turns them into values. Each test has a TouchController, creates controls with
 * Control<T>, usually steps a frame so rects sized from the screen are in place, then feeds
 * Input.touches or the mouse and steps more frames. The numbers fit a 1920 × 1080 screen whose
 * rects count y from the top while touch and mouse positions count from the bottom, so a touch at
 * (100, 1000) lands at (100, 80) in rect space.
 */
using UnityEngine;
using Xunit;

public class TouchTests : EngineTest {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own controller.
	/// </summary>
	public TouchTests(){
		Scenes.Add<TouchController>("TouchController", null);
	}

	static T Control<T>() where T : Control {
		return Scenes.Add<T>(typeof(T).Name, null);
	}

	/// <summary>
	/// Puts one finger per phase at (200, 100), with ids from 1, and steps a frame; on the
	/// 1080-high screen that is (200, 980), inside the left pedal's rect of 0–216 by 864–1080.
	/// </summary>
	static void Hold(params TouchPhase[] phases){
		Input.touches = new Touch[phases.Length];
		for(int i=0;i<phases.Length;i++) Input.touches[i] = new Touch { fingerId = i + 1, position = new Vector2(200, 100), phase = phases[i] };
		Host.Frame();
	}

	[Fact]
	public void NewTouchGoesToTheFirstControlInOrderAndStaysWithItUntilItEnds(){
		// The routing order shown here is screen controls with High priority first, then the
		// others, and World-state controls last even at High priority.
		RepeatButtonControl worldHigh = Control<RepeatButtonControl>();
		worldHigh.state = global::Control.ControlState.World;
		worldHigh.priority = global::Control.Priority.High;
		RepeatButtonControl low = Control<RepeatButtonControl>();
		RepeatButtonControl high = Control<RepeatButtonControl>();
		high.priority = global::Control.Priority.High;
		foreach(RepeatButtonControl c in new[] { worldHigh, low, high }) c.ControlRect = new Rect(0, 0, 500, 500);
		Host.Frame();

		TouchAt(100, 1000, TouchPhase.Began);
		Host.Frame();
		Assert.True(high.isPressed);
		Assert.False(low.isPressed || worldHigh.isPressed);
		// Moving off every rect does not release the finger: a control keeps its finger until it
		// ends.
		TouchAt(1500, 100, TouchPhase.Moved);
		Host.Frame();
		Assert.True(high.isPressed);

		// An empty rect stops new fingers from reaching that control, so fingers 2 and 3 fall
		// through to the next control in order.
		high.ControlRect = new Rect();
		TouchAt(100, 1000, TouchPhase.Began, 2);
		Host.Frame();
		Assert.True(low.isPressed);
		low.ControlRect = new Rect();
		TouchAt(100, 1000, TouchPhase.Began, 3);
		Host.Frame();
		Assert.True(worldHigh.isPressed);
		TouchAt(100, 1000, TouchPhase.Ended, 3);
		Host.Frame();
		// The release is checked only after the ended finger has been removed from the list.
		Input.touches = new Touch[0];
		Host.Frame();
		Assert.False(worldHigh.isPressed);
	}

	[Fact]
	public void MouseReachesTheControlUnderIt(){
		SmartButton button = Control<SmartButton>();
		button.ControlRect = new Rect(0, 0, 200, 200);
		// (100, 1000) maps to (100, 80), inside the 200-pixel button, so it hovers; holding gives
		// Down, then Stay, and release gives Up, one frame each.
		Input.mousePosition = new Vector3(100, 1000, 0);
		Host.Frame();
		Assert.Equal(global::Control.MouseState.Hover, button.mouseState);
		Input.mouseButtons[0] = true;
		Host.Frame();
		Assert.Equal(SmartButton.ButtonState.Down, button.buttonState);
		Host.Frame();
		Assert.Equal(SmartButton.ButtonState.Stay, button.buttonState);
		Input.mouseButtons[0] = false;
		Host.Frame();
		Assert.Equal(SmartButton.ButtonState.Up, button.buttonState);
		Input.mousePosition = new Vector3(1000, 100, 0);
		Host.Frame();
		Assert.Equal(global::Control.MouseState.Out, button.mouseState);
	}

	[Fact]
	public void ButtonsAndPedalsAnswerTheirTouches(){
		ButtonControl button = Control<ButtonControl>();
		PedalLeft pedal = Control<PedalLeft>();
		pedal.ButtonSize = 0.2f;
		Host.Frame();
		// 0.2 of the 1080 height gives a 216-pixel square pinned bottom-left: y = 1080 − 216 =
		// 864.
		Assert.Equal(new Rect(0, 864, 216, 216), pedal.ControlRect);
		TouchAt(100, 1000, TouchPhase.Began);
		Host.Frame();
		Assert.True(button.isPressed);
		// ButtonControl counts as pressed only on the Began frame; the same finger held Stationary
		// no longer presses it.
		Input.touches[0].phase = TouchPhase.Stationary;
		Host.Frame();
		Assert.False(button.isPressed);

		Hold(TouchPhase.Began);
		Assert.Equal(PedalLeft.ButtonState.Down, pedal.buttonState);
		Hold(TouchPhase.Stationary);
		Assert.Equal(PedalLeft.ButtonState.Stay, pedal.buttonState);
		Hold(TouchPhase.Ended);
		Assert.Equal(PedalLeft.ButtonState.Up, pedal.buttonState);

		// Turned upright, the pedal stays where it is drawn and takes the touch and the mouse there.
		Screen.height = 1920;
		// With height 1920, y 1020 becomes 900, still inside the unchanged 864–1080 band, for the
		// finger and the mouse alike.
		TouchAt(100, 1020, TouchPhase.Began);
		Host.Frame();
		Assert.Equal(PedalLeft.ButtonState.Down, pedal.buttonState);
		Input.touches = new Touch[0];
		Input.mousePosition = new Vector3(100, 1020, 0);
		Host.Frame();
		Assert.Equal(global::Control.MouseState.Hover, pedal.mouseState);
	}

	[Fact]
	public void WithMultiTouchTheLastTouchDecides(){
		PedalRight pedal = Control<PedalRight>();
		pedal.ButtonSize = 0.2f; pedal.OffSet = 0.1f; pedal.BottomPadding = 0.05f;
		Host.Frame();
		// x is OffSet × 1080 = 108, the height is 324 (1.5 × the 216 from ButtonSize), and the
		// bottom edge sits BottomPadding × 1080 = 54 above the foot: 1080 − 54 − 324 = 702.
		Assert.Equal(new Rect(108, 702, 162, 324), pedal.ControlRect);
		Input.touches = new Touch[0];
		Hold(TouchPhase.Began);
		// Finger 1 stays down while finger 2 begins at the same spot; by default the pedal keeps
		// reporting Stay from finger 1, and with enableMultiTouch the new finger's Began gives
		// Down.
		Input.touches = new Touch[] { new Touch { fingerId = 1, position = new Vector2(200, 100), phase = TouchPhase.Stationary }, new Touch { fingerId = 2, position = new Vector2(200, 100), phase = TouchPhase.Began } };
		Host.Frame();
		Assert.Equal(PedalRight.ButtonState.Stay, pedal.buttonState);
		pedal.enableMultiTouch = true;
		Host.Frame();
		Assert.Equal(PedalRight.ButtonState.Down, pedal.buttonState);
	}

	[Fact]
	public void GearFlipsOnceAHoldAfterMoreThanFiveFramesLetGo(){
		Transmission gear = Control<Transmission>();
		gear.ButtonSize = 0.1f;
		Host.Frame(6);
		Assert.Equal(1833.6f, gear.ControlRect.x, 2);
		// Each press begins a finger near the right edge, holds it Stationary for the given
		// frames, ends it and clears the list, so every press is a fresh finger 1.
		void Press(int frames){
			TouchAt(1850, 100, TouchPhase.Began);
			Host.Frame();
			Input.touches[0].phase = TouchPhase.Stationary;
			Host.Frame(frames);
			Input.touches[0].phase = TouchPhase.Ended;
			Host.Frame();
			Input.touches = new Touch[0];
		}
		// Of the four presses only the last, made with time running after six idle frames, leaves
		// moveUp true; the one two frames after a release and the one at timeScale 0 leave it
		// false.
		Press(10);
		Assert.False(gear.moveUp);
		Host.Frame(2);
		Press(10);
		Assert.False(gear.moveUp);
		Host.Frame(6);
		Time.timeScale = 0;
		Press(10);
		Assert.False(gear.moveUp);
		Time.timeScale = 1;
		Press(10);
		Assert.True(gear.moveUp);
	}

	[Fact]
	public void WheelTurnsByTheRimRuleWithinItsLimitAndEasesBack(){
		WheelControl wheel = Control<WheelControl>();
		wheel.maxAngle = 90; wheel.wheelSize = 0.3f;
		Host.Frame();
		TouchAt(1600, 200, TouchPhase.Began);
		Host.Frame();
		void Drag(float x, float y, float dx, float dy){
			TouchAt(x, y, TouchPhase.Moved, 1, dx, dy);
			Host.Frame();
		}
		// The angle moves one degree per pixel, signed by where the finger is: at (1600, 200)
		// rightward and upward moves add, at y 80 a rightward move subtracts, and at x 1800 an
		// upward move subtracts, giving 10, 6, 9, 4.
		Drag(1600, 200, 10, 0);
		Assert.Equal(10, wheel.Angle, 3);
		Drag(1600, 80, 4, 0);
		Assert.Equal(6, wheel.Angle, 3);
		Drag(1600, 200, 0, 3);
		Assert.Equal(9, wheel.Angle, 3);
		Drag(1800, 200, 0, 5);
		Assert.Equal(4, wheel.Angle, 3);
		// A 500-pixel drag is clamped to maxAngle 90; after release the angle eases by 0.94 per
		// frame and holds while time is stopped.
		Drag(1600, 200, 500, 0);
		Assert.Equal(90, wheel.Angle);
		TouchAt(1600, 200, TouchPhase.Ended);
		Host.Frame();
		Assert.Equal(90 * 0.94f, wheel.Angle, 3);
		Time.timeScale = 0;
		Host.Frame(5);
		Assert.Equal(90 * 0.94f, wheel.Angle, 3);
	}

	[Fact]
	public void JoystickGivesTheOffsetOverItsRadiusClampedPerAxis(){
		JoystickControl joy = Control<JoystickControl>();
		joy.joyCenter = new Vector2(0.2f, 0.8f);
		joy.radius = 0.1f;
		Host.Frame();
		// (384, 216) is the centre, 0.2 × 1920 across and (1 − 0.8) × 1080 up; the radius is 0.1 ×
		// 1080 = 108 pixels, so a 54-pixel move gives 0.5 and a 200-pixel move is clamped to 1,
		// and lifting the finger returns to zero.
		TouchAt(384, 216, TouchPhase.Began);
		Host.Frame();
		TouchAt(384 + 54, 216 + 200, TouchPhase.Moved);
		Host.Frame();
		Assert.Equal(0.5f, joy.joyPosition.x, 3);
		Assert.Equal(1, joy.joyPosition.y, 3);
		Input.touches = new Touch[0];
		Host.Frame();
		Assert.Equal(Vector2.zero, joy.joyPosition);
	}

	[Fact]
	public void DragViewsFollowTheTouchDelta(){
		DeltaView view = Control<DeltaView>();
		// DeltaView scales the touch delta by sense and flips y, so (3, 4) × 2 becomes (6, −8).
		view.sense = 2;
		OrbitView orbit = Control<OrbitView>();
		orbit.target = Scenes.Obj("Target", null).transform;
		orbit.yMinLimit = -20; orbit.yMaxLimit = 80;
		orbit.xSpeed = 50;
		orbit.priority = global::Control.Priority.High;
		// A pitch of 350 is −10 degrees, and from the first frame the orbit sits 10 units behind
		// the target along that pitch.
		orbit.transform.eulerAngles = new Vector3(350, 0, 0);
		Host.Frame();
		Vector3 back = Quaternion.Euler(-10, 0, 0) * new Vector3(0, 0, -10);
		Assert.Equal(back.y, orbit.transform.position.y, 3);
		Assert.Equal(back.z, orbit.transform.position.z, 3);

		TouchAt(500, 500, TouchPhase.Began);
		Host.Frame();
		// The High-priority orbit takes finger 1 and keeps it after its rect is emptied, so finger
		// 2 at the same spot goes to DeltaView; a horizontal delta of 3 with xSpeed 50 turns the
		// orbit 3 degrees about y while it keeps its 10-unit distance.
		orbit.ControlRect = new Rect();
		Input.touches = new Touch[] { new Touch { fingerId = 1, deltaPosition = new Vector2(3, 4), phase = TouchPhase.Moved }, new Touch { fingerId = 2, position = new Vector2(500, 500), deltaPosition = new Vector2(3, 4) } };
		Host.Frame();
		Assert.Equal(new Vector2(6, -8), view.delta);
		Assert.Equal(3, orbit.transform.eulerAngles.y, 3);
		Assert.Equal(10, (orbit.transform.position - orbit.target.position).magnitude, 3);
		Input.touches = new Touch[0];
		Host.Frame();
		Assert.Equal(Vector2.zero, view.delta);
	}
}
