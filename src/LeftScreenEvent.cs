/*
 * Carries one public flag, hasLeftScreen, which starts false and is never changed here.
 */
using UnityEngine;

public class LeftScreenEvent : MonoBehaviour {
		public bool hasLeftScreen = false;
		
}
