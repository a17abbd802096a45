/*
 * An empty component that Boot puts on the dialog window's background.
 */
using UnityEngine;

namespace SimpleFramework.UI
{
	public class GUIButton : MonoBehaviour
	{
	}
}
