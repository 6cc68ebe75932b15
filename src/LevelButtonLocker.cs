/*
 * Empty component that makes Unity add a Button to any object carrying it.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class LevelButtonLocker : MonoBehaviour
{
}
