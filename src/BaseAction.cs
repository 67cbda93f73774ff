/*
 * Empty MonoBehaviour base that action components such as A_Swim derive from.
 */
using UnityEngine;

public class BaseAction : MonoBehaviour {

}
