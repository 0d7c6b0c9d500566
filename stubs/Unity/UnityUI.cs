// Stand-in for Unity's UI, EventSystems and TextMeshPro, and the Modern UI Pack's namespace:
// the members that the vote scripts call, holding their values only.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }
}

namespace TMPro
{
    public class TMP_Dropdown : Behaviour
    {
        /// <summary>
        /// Setting value raises no onValueChanged event here, unlike TMP_Dropdown's value setter.
        /// </summary>
        public int value;
        public List<OptionData> options = new List<OptionData>();

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace Michsky.MUIP { }
