/*
 * Holds a public GameControllerScript reference, gcs, and has no behaviour of its own.
 */
using UnityEngine;

public class LeftSide : MonoBehaviour
{
		public GameControllerScript gcs;
}
