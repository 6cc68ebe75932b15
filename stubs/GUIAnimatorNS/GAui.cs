// Stand-in for the GUI Animator asset: nothing of it is called, only the namespace is used.
using UnityEngine;

namespace GUIAnimatorNS
{
	public class GAui : MonoBehaviour
	{
	}
}
