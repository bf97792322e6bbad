/*
 * Holds the English texts of the gifts panel as static strings.
 */
using UnityEngine;
using System.Collections;

public class LanguageManager {

	public static string greatNewItems = "Great new items!";
	public static string moreItems = "More items";
	public static string coming = "coming";
}
