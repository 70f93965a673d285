// Stand-in for the GUI package's controls that the main menu uses: plain components that keep their state and,
// when the host taps one, pass the pointer events and send the control's method to its script, as the package does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string Text;
}

public class PackedSprite : MonoBehaviour {
	public int playingAnim = -1;
	public Color Color = new Color(1, 1, 1, 1);
	public void PlayAnim(int anim) => playingAnim = anim;
}

public struct POINTER_INFO {
	public enum INPUT_EVENT { PRESS, RELEASE, RELEASE_OFF, TAP }
	public INPUT_EVENT evt;
	public Component targetObj;
}

public delegate void InputDelegate(ref POINTER_INFO ptr);

// A control that the host can tap: it sends methodToInvoke to its script.
public class UIControl : MonoBehaviour {
	public string methodToInvoke;
	public MonoBehaviour script;

	public virtual void Tap() {
		if (methodToInvoke != null)
			script.gameObject.SendMessage(methodToInvoke);
	}
}

public class UIButton : UIControl {
	public string Text;
	public string look;
	InputDelegate inputDelegates;

	public void Copy(UIButton other) {
		Text = other.Text;
		look = other.look;
	}

	public void AddInputDelegate(InputDelegate inputDelegate) => inputDelegates += inputDelegate;

	public void Pointer(POINTER_INFO.INPUT_EVENT evt) {
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		inputDelegates?.Invoke(ref ptr);
	}

	public override void Tap() {
		Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
		Pointer(POINTER_INFO.INPUT_EVENT.TAP);
		base.Tap();
	}
}

public class UIStateToggleBtn : UIControl {
	public string[] states;
	int state;
	public string StateName => states[state];

	public void SetToggleState(string stateName) {
		int index = Array.IndexOf(states, stateName);
		if (index >= 0)
			state = index;
	}

	public override void Tap() {
		state = (state + 1) % states.Length;
		base.Tap();
	}
}

public class UIPanel : MonoBehaviour { }

public class UIPanelManager : MonoBehaviour {
	public List<UIPanel> panels = new List<UIPanel>();
	public UIPanel CurrentPanel;
	public void BringIn(string panelName) => CurrentPanel = panels.Find(p => p.name == panelName);
	public void Dismiss() => CurrentPanel = null;
}

public class UIPanelTab : MonoBehaviour {
	public int state;
	public void SetState(int state) => this.state = state;
}

public interface IUIListObject {
	int Index { get; }
}

public record UIListItem(int Index) : IUIListObject;

public class UIScrollList : MonoBehaviour {
	public List<IUIListObject> items = new List<IUIListObject>();
	Action<IUIListObject> itemSnapped;
	public void AddItemSnappedDelegate(Action<IUIListObject> snapped) => itemSnapped += snapped;
	public void Snap(int index) => itemSnapped?.Invoke(items[index]);
}
