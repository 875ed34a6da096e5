/*
 * At start, tints every climber renderer with one color. In party mode the color is the current
 * player's color, otherwise the stored palette color. All of this is skipped in co-op mode.
 */
using UnityEngine;

public class GameLoad_Color : MonoBehaviour
{
    public Color[] color_pallete;
    public GameObject[] ClimberObjects;

    // Use this for initialization
    void Start ()
    {
        if (LevelPreview_COOP.co_op_enabled == false)
        {
            Color load_color;

            if (Minigames_Player_Config.playing_partymode)
            {
                load_color = Minigames_Player_Config.player_colors[Minigames_Player_Config.current_player_id];
            }
            else
            {
                // The stored color value is an index into the palette, so it must be less than the
                // palette's length.
                load_color = color_pallete[Stored_Data.selected_color];
            }

            foreach (GameObject go in ClimberObjects)
            {
                go.GetComponent<Renderer>().material.color = load_color;
            }
        }
    }
    // Update is called once per frame
    void Update ()
    {
        
		
	}
}
