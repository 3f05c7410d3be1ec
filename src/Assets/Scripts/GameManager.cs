/*
 * Static fields that carry the stage to load and the stage-select focus between scenes.
 */
using UnityEngine;

public class GameManager {

	public static bool develop = false;
	public static string load_stage = string.Empty;

	public static string force_clear_stage_id = string.Empty;

	public static string stage_select_focus_id = string.Empty;


	public GameManager() {
	}
}
