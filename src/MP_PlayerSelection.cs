/*
 * Runs a multiplayer setup screen where each of three climbers steps through colour states, plus
 * scrollbars for rounds and difficulty. A player button advances that climber's state, skips
 * colours held by the other two, and points ActiveObjects at its parts. FixedUpdate then blends
 * those parts' material colour, and the metallic value when switching to or from black, over 20
 * fixed steps. Clicks are accepted only while ActiveObjects is empty, so one recolour must finish
 * before the next begins. Check_Generate_Button enables the start button only when at least two
 * climbers are active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MP_PlayerSelection : MonoBehaviour {

    /// <summary>
    /// Climber states run 0 to 5; 0 means inactive (black, piston raised) and may be shared, while
    /// nonzero states are kept distinct as long as they start distinct, as 1, 2 and 0 do.
    /// </summary>
    public int C1_State = 1;
    public int C2_State = 2;
    public int C3_State = 0;
    public int Rounds_State = 0;
    public int Difficulty_State = 0;
    public GameObject[] ActiveObjects;
    public GameObject[] HelpActiveObjects;

    public GameObject[] ClimberObjects1;
    public GameObject[] ClimberObjects2;
    public GameObject[] ClimberObjects3;

    /// <summary>
    /// Indexed by climber state, so ColorList and StateName each need at least six entries.
    /// </summary>
    public Color[] ColorList;
    public Color CurrentColor;
    public Color CurrentTargetColor;
    public Color CurrentGardientColor;

    public string[] StateName;
    public bool ready_to_begin;
    public bool converting_to_black;
    public bool converting_from_black;

    /// <summary>
    /// Blend progress from 0 to 1; rising by 0.05 per fixed update, it reaches 1 after 20 steps.
    /// </summary>
    public float local_help;

	// Use this for initialization
	void Start ()
    {
		

	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
	    if(ActiveObjects.Length > 0)
        {
            local_help = local_help + 0.05f;
            CurrentGardientColor = Color.Lerp(
                CurrentColor,
                CurrentTargetColor,
                local_help);

            foreach(GameObject o in ActiveObjects)
            {
                o.GetComponent<Renderer>().material.color = CurrentGardientColor;

                if(converting_to_black == true)
                {
                    o.GetComponent<Renderer>().material.SetFloat ("_Metallic", local_help);
                }

                if(converting_from_black == true)
                {
                    o.GetComponent<Renderer>().material.SetFloat ("_Metallic",1f - local_help);
                }
            }

            


            // When the blend is complete, ActiveObjects becomes HelpActiveObjects; clicks only
            // resume if that array has no elements.
            if(local_help >= 1.0f)
            {
                ready_to_begin = false;
                ActiveObjects = null;
                local_help = 0;
                ActiveObjects = HelpActiveObjects;
            }
        }
	}



    public void ClickedButton_Player1()
    {
        // Rejects the click while another recolour is still running.
        if( ActiveObjects.Length == 0)
        {
			if( C1_State == 0)
			{
				converting_from_black = true;
				GameObject.Find("PistonPlayer1").GetComponent<Animation>().Play("Menu_Piston_1_Down");
			}
			else
			{
				converting_from_black = false;
			}



			ActiveObjects = ClimberObjects1;


			// Advances by one, then skips up to two states held by the others. With C1 3, C2 4, C3
			// 5: 4 matches C2, 5 matches C3, and (5+1)%6 gives 0. Two skips are enough, because
			// only two other states can collide.
			C1_State = C1_State + 1;

			if(C1_State != 6)
			{
				if(C1_State == C2_State || C1_State == C3_State)
				{
					C1_State = C1_State + 1;

					if(C1_State != 6)
					{
						if(C1_State == C2_State || C1_State == C3_State)
						{
							C1_State = (C1_State + 1) % 6;
						}
					}
					else
					{
						C1_State = 0;
					}
				}
			}
			else
			{
				C1_State = 0;
			}




			// Landing on 0 darkens the climber and raises its piston, mirroring the lowering done
			// above when leaving 0.
			if( C1_State == 0)
			{
				converting_to_black = true;
				GameObject.Find("PistonPlayer1").GetComponent<Animation>().Play("Menu_Piston_1_Up");
			}
			else
			{
				converting_to_black = false;
			}



			GameObject.Find ("MP_Message1_Shadow").GetComponent<Text>().text = StateName[C1_State];
			GameObject.Find ("MP_Message1").GetComponent<Text>().text = StateName[C1_State];

			// The blend starts from the current colour of the first part, so each ClimberObjects
			// array needs at least one element.
			CurrentColor = ActiveObjects[0].GetComponent<Renderer>().material.color;

			CurrentTargetColor = ColorList[C1_State];




            Check_Generate_Button();
        } 
    }

    public void ClickedButton_Player2()
    {
        if (ActiveObjects.Length == 0)
        {
			if( C2_State == 0)
			{
				converting_from_black = true;
				GameObject.Find("PistonPlayer2").GetComponent<Animation>().Play("Menu_Piston_1_Down");
			}
			else
			{
				converting_from_black = false;
			}



			ActiveObjects = ClimberObjects2;

			// Same advance-and-skip rule as player 1, checked against C1_State and C3_State.
			C2_State = C2_State + 1;

			if(C2_State != 6)
			{
				if(C2_State == C1_State || C2_State == C3_State)
				{
					C2_State = C2_State + 1;

					if(C2_State != 6)
					{
						if(C2_State == C1_State || C2_State == C3_State)
						{
							C2_State = (C2_State + 1) % 6;
						}
					}
					else
					{
						C2_State = 0;
					}
				}
			}
			else
			{
				C2_State = 0;
			}



			if( C2_State == 0)
			{
				converting_to_black = true;
				GameObject.Find("PistonPlayer2").GetComponent<Animation>().Play("Menu_Piston_1_Up");
			}
			else
			{
				converting_to_black = false;
			}


			GameObject.Find ("MP_Message2_Shadow").GetComponent<Text>().text = StateName[C2_State];
			GameObject.Find ("MP_Message2").GetComponent<Text>().text = StateName[C2_State];

			CurrentColor = ActiveObjects[0].GetComponent<Renderer>().material.color;

			CurrentTargetColor = ColorList[C2_State];
			Check_Generate_Button();
        } 
    }

    public void ClickedButton_Player3()
    {
        if (ActiveObjects.Length == 0)
        {
			if( C3_State == 0)
			{
				converting_from_black = true;
				GameObject.Find("PistonPlayer3").GetComponent<Animation>().Play("Menu_Piston_1_Down");
			}
			else
			{
				converting_from_black = false;
			}




			ActiveObjects = ClimberObjects3;

			// Same advance-and-skip rule as player 1, checked against C1_State and C2_State.
			C3_State = C3_State + 1;

			if(C3_State != 6)
			{
				if(C3_State == C1_State || C3_State == C2_State)
				{
					C3_State = C3_State + 1;

					if(C3_State != 6)
					{
						if(C3_State == C1_State || C3_State == C2_State)
						{
							C3_State = (C3_State + 1) % 6;
						}
					}
					else
					{
						C3_State = 0;
					}
				}
			}
			else
			{
				C3_State = 0;
			}




			if( C3_State == 0)
			{
				converting_to_black = true;
				GameObject.Find("PistonPlayer3").GetComponent<Animation>().Play("Menu_Piston_1_Up");
			}
			else
			{
				converting_to_black = false;
			}


			GameObject.Find ("MP_Message3_Shadow").GetComponent<Text>().text = StateName[C3_State];
			GameObject.Find ("MP_Message3").GetComponent<Text>().text = StateName[C3_State];

			CurrentColor = ActiveObjects[0].GetComponent<Renderer>().material.color;

			CurrentTargetColor = ColorList[C3_State];
			Check_Generate_Button();
        } 
    }


    public void Changed_Rounds()
    {    
        float curr_value = GameObject.Find ("MP_RoundsScrollBar").GetComponent<Scrollbar>().value;
        // Splits the 0 to 1 scrollbar range into five bands centred on 0, 0.25, 0.5, 0.75 and 1,
        // e.g. 0.5 gives 3 rounds.
        if(curr_value >= 0 && curr_value < 0.125)
        {
            Rounds_State = 1;
        }

        if(curr_value >= 0.125 && curr_value < 0.375)
        {
            Rounds_State = 2;
        }

        if(curr_value >= 0.375 && curr_value < 0.625)
        {
            Rounds_State = 3;
        }

        if(curr_value >= 0.625 && curr_value < 0.875)
        {
            Rounds_State = 4;
        }

        if(curr_value >= 0.875 && curr_value <= 1)
        {
            Rounds_State = 5;
        }


        GameObject.Find ("MP_Message4_Shadow").GetComponent<Text>().text = "- " + Rounds_State + " -";
        GameObject.Find ("MP_Message4").GetComponent<Text>().text = "- " + Rounds_State + " -";
    }



    public void Changed_Difficulty()
    {
        // Stays as shown only if the scrollbar value falls outside 0 to 1.
        string text = "error";

        float curr_value = GameObject.Find ("MP_DiffScrollBar").GetComponent<Scrollbar>().value;

        // Three bands; e.g. a value of 0.5 gives medium, Difficulty_State 2.
        if(curr_value >=0 && curr_value < 0.33)
        {
            Difficulty_State = 1;
            text = "- easy -";
        }

        if(curr_value >=0.33 && curr_value < 0.66)
        {
            Difficulty_State = 2;
            text = "- medium -";
        }

        if(curr_value >=0.66 && curr_value <= 1)
        {
            Difficulty_State = 3;
            text = "- hard -";
        }


        GameObject.Find ("MP_Message5_Shadow").GetComponent<Text>().text = text;
        GameObject.Find ("MP_Message5").GetComponent<Text>().text = text;        
    }



    void Check_Generate_Button()
    {
        // True when two or more climbers are at state 0, i.e. fewer than two are active.
        if( (C1_State == 0 && C2_State == 0) || 
            (C1_State == 0 && C3_State == 0) ||
			(C2_State == 0 && C3_State == 0))
        {
            GameObject.Find("MP_Button6").GetComponent<Button>().interactable = false;
        }
        else
        {
            GameObject.Find("MP_Button6").GetComponent<Button>().interactable = true;
        }
    }



}
