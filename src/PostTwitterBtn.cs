/*
 * Declares PostTwitterBtn as an OnGUIIconTextButton with no members of its own.
 */
using UnityEngine;

public class PostTwitterBtn : OnGUIIconTextButton {}
