// Stand-in for Unity's UI (no renderer here): images, texts and buttons; a tap is onClick.Invoke().
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Button : Behaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action listeners;

			public void AddListener(Action call)
			{
				listeners += call;
			}

			public void Invoke()
			{
				listeners?.Invoke();
			}
		}
	}
}
