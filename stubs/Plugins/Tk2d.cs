// Stands in for 2D Toolkit (tk2d), the sprite, text and UI plug-in: the members the scripts use, keeping their values;
// nothing is drawn. Hooks for the start: tk2dUIItem.SimulateClick() taps a button (a toggle button flips and reports);
// tk2dUIDropDownMenu.SimulateSelect(i) picks an entry;
// setting tk2dUITextInput.Text types into an input (and raises OnTextChange).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	tk2dFontData fontData;
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;
	public bool useGradient;
	public float Spacing;
	public int maxChars = 255;
	public Vector3 scale = Vector3.one;

	public tk2dFontData font { get { return fontData ?? (fontData = new tk2dFontData()); } }
	// No font metrics here, so Commit wraps nothing: the formatted text is the text.
	public string FormattedText { get; private set; } = "";

	public void Commit()
	{
		FormattedText = text;
	}
}

public class tk2dFontData : UnityEngine.Object
{
	public bool useDictionary;
	public Dictionary<int, tk2dFontChar> charDict = new Dictionary<int, tk2dFontChar>();
	public tk2dFontChar[] chars = { new tk2dFontChar() };
}

[Serializable]
public class tk2dFontChar
{
	public float advance;
}

public class tk2dBaseSprite : MonoBehaviour
{
	static readonly List<string> ids = new List<string>();
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string spriteName { get; private set; }
	public int spriteId { get; private set; }
	public tk2dSpriteCollectionData Collection { get; private set; }

	public int GetSpriteIdByName(string name)
	{
		if (!ids.Contains(name)) ids.Add(name);
		return ids.IndexOf(name);
	}

	public void SetSprite(string name)
	{
		spriteName = name;
		spriteId = GetSpriteIdByName(name);
	}

	public void SetSprite(tk2dSpriteCollectionData collection, int id)
	{
		Collection = collection;
		spriteName = collection.name;
		spriteId = id;
	}

	public Bounds GetBounds()
	{
		return new Bounds(transform.position, Vector3.zero);
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect;
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

[Serializable]
public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 1;

	public static tk2dSpriteCollectionSize ForTk2dCamera()
	{
		return new tk2dSpriteCollectionSize();
	}
}

namespace tk2dRuntime
{
	public static class SpriteCollectionGenerator
	{
		public static tk2dSpriteCollectionData CreateFromTexture(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
		{
			return new GameObject(texture.name).AddComponent<tk2dSpriteCollectionData>();
		}
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName { get; private set; }

	public void Play(string name)
	{
		clipName = name;
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event Action OnClick;

	// What a tap does: an enabled, shown button reports the click and sends its click method to its target.
	public void SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (OnClick != null) OnClick();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	string text = "";
	public tk2dTextMesh inputLabel;
	public event Action<tk2dUITextInput> OnTextChange;

	public string Text
	{
		get { return text; }
		set
		{
			if (text == value) return;
			text = value ?? "";
			if (inputLabel != null) inputLabel.text = text;
			if (OnTextChange != null) OnTextChange(this);
		}
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	internal tk2dUIToggleButtonGroup group;
	public bool IsOn;
	public GameObject sendMessageTarget;
	public string SendMessageOnToggleMethodName = "";

	// A click flips it and sends its method to its target; in a group, it becomes the chosen one.
	void Awake()
	{
		tk2dUIItem item = GetComponent<tk2dUIItem>() ?? gameObject.AddComponent<tk2dUIItem>();
		item.OnClick += () => {
			if (group != null) { group.SelectedIndex = Array.IndexOf(group.ToggleBtns, this); return; }
			IsOn = !IsOn;
			if (sendMessageTarget != null && SendMessageOnToggleMethodName != "") sendMessageTarget.SendMessage(SendMessageOnToggleMethodName);
		};
	}
}

public class tk2dUIToggleControl : tk2dUIToggleButton
{
	public tk2dTextMesh descriptionTextMesh;
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	int selectedIndex = -1;
	bool unsent;
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";

	public tk2dUIToggleButton[] ToggleBtns { get { return toggleBtns; } }

	// Nothing is chosen until the scene or the user picks; a change sends its method to its target
	// (a change made before its target is live, a saved prefab's choice, is sent when the group starts).
	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			bool changed = selectedIndex != value || unsent;
			selectedIndex = value;
			for (int i = 0; i < toggleBtns.Length; i++)
				if (toggleBtns[i] != null) toggleBtns[i].IsOn = i == value;
			if (!changed || sendMessageTarget == null || SendMessageOnChangeMethodName == "") return;
			unsent = !sendMessageTarget.activeInHierarchy;
			if (!unsent) sendMessageTarget.SendMessage(SendMessageOnChangeMethodName);
		}
	}

	void Awake()
	{
		AddNewToggleButtons(toggleBtns);
	}

	public void AddNewToggleButtons(tk2dUIToggleButton[] newToggleBtns)
	{
		toggleBtns = newToggleBtns;
		foreach (tk2dUIToggleButton b in toggleBtns)
			if (b != null) b.group = this;
		SelectedIndex = selectedIndex;
	}
}

public class tk2dUILayout : MonoBehaviour
{
	public List<tk2dUILayoutItem> layoutItems = new List<tk2dUILayoutItem>();

	public int ItemCount { get { return layoutItems.Count; } }
}

public class tk2dUILayoutContainer : tk2dUILayout
{
	public void AddLayoutAtIndex(tk2dUILayout layout, tk2dUILayoutItem item, int index)
	{
		item.layout = layout;
		layoutItems.Insert(index, item);
		layout.transform.parent = transform;
	}
}

[Serializable]
public class tk2dUILayoutItem
{
	public tk2dUILayout layout;

	public static tk2dUILayoutItem FixedSizeLayoutItem()
	{
		return new tk2dUILayoutItem();
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float Value;
	public float ContentLength;
	public float swipeCurrVelocity;
	public bool isSwipeScrollingInProgress;

	// The layout of the content lives on the content object, so the rows it holds are that object's children.
	public tk2dUILayoutContainer ContentLayoutContainer
	{
		get { return contentContainer.GetComponent<tk2dUILayoutContainer>() ?? contentContainer.AddComponent<tk2dUILayoutContainer>(); }
	}

	// No sizes are known here: the content keeps the length last set.
	public float MeasureContentLength()
	{
		return ContentLength;
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;
	public tk2dUIProgressBar highlightProgressBar;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp01(value);
			if (highlightProgressBar != null) highlightProgressBar.Value = this.value;
		}
	}

	public void SetScrollPercentWithoutEvent(float percent)
	{
		Value = percent;
	}
}

public class tk2dUIDropDownMenu : MonoBehaviour
{
	public List<string> ItemList = new List<string>();
	public int Index;
	public event Action OnSelectedItemChange;
	public GameObject sendMessageTarget;
	public string SendMessageOnSelectedItemChangeMethodName = "";

	// What the user's pick of an entry does: it becomes the chosen one and sends its method to its target.
	public void SimulateSelect(int index)
	{
		Index = index;
		if (OnSelectedItemChange != null) OnSelectedItemChange();
		if (sendMessageTarget != null && SendMessageOnSelectedItemChangeMethodName != "") sendMessageTarget.SendMessage(SendMessageOnSelectedItemChangeMethodName);
	}

	// The list is never drawn, so showing, folding and refreshing it change nothing kept.
	public void SetSelectedItem() { }
	public void CollapseList() { }
	public void UpdateList() { }
}
