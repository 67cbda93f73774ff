/*
 * Empty component; PortalEntrance looks it up to find the exit camera.
 */
using UnityEngine;

public class PortalExit : MonoBehaviour {
}
