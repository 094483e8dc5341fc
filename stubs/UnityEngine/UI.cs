// Stand-in for the Unity engine's UI (Unity 5's API): what the widgets hold and the button's click.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }

    public class Button : Behaviour
    {
        public Image image;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            // What the engine does when the player clicks the button.
            public void Invoke() => listeners.ForEach(call => call());
        }
    }
}
