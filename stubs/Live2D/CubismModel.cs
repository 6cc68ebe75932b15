// Stand-in for the Live2D Cubism core (the model renderer): nothing of it is called, only the namespace is used.
using UnityEngine;

namespace Live2D.Cubism.Core
{
	public class CubismModel : MonoBehaviour
	{
	}
}
