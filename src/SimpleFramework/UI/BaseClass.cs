/*
 * An empty MonoBehaviour base in SimpleFramework.UI that adds no members.
 */
using UnityEngine;

namespace SimpleFramework.UI
{
	public class BaseClass : MonoBehaviour
	{
	}
}
