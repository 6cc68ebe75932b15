/*
 * A component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;
using Room;

namespace Room
{
		public class ConfirmationWindow : MonoBehaviour
		{
				void Start ()
				{
				}

				void Update ()
				{

				}

		}
}
