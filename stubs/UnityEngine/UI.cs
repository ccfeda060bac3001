// Stand-in for the Unity engine: the UI, events and navigation namespaces that the scripts use.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Color color = Color.white;
		public Sprite sprite;
		public bool raycastTarget = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.AI
{
	// Nothing of this namespace is called; this type only lets `using UnityEngine.AI;` compile.
	internal static class NamespaceAnchor
	{
	}
}
