/*
 * A static photo-mode flag, off until something sets it.
 */
using UnityEngine;
using System.Collections;

public class MyPlayer {

	public static bool isInPhotoMode = false;
}
