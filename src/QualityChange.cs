/*
 * Ties a QualityScrollbar UI control to three quality levels, 0, 3 and 5. The chosen level is kept
 * in a static field, so it survives scene loads within a run but is not saved to disk. Start, or
 * each Update until the scrollbar can be found, sets the scrollbar and the quality from that
 * field; after that, Update maps the scrollbar position to a level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class QualityChange : MonoBehaviour
{
    /// <summary>
    /// Only 0, 3 and 5 are ever written here, and only these values have a case below; any other
    /// value would leave set_first false.
    /// </summary>
    private static int quality_level = 0;
    public bool set_first = false;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns only active objects, so while the scrollbar is inactive this
        // setup is left to Update's retry branch.
        if (GameObject.Find("QualityScrollbar"))
        {
            switch (quality_level)//graphics
            {
                case 0://never used
                    {
                        GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 0f;
                        set_first = true;
                        // Passing true lets Unity apply expensive changes such as anti-aliasing at
                        // once.
                        QualitySettings.SetQualityLevel(0, true);
                        break;
                    }
                    ;
                case 3://medium
                    {

                        GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 0.5f;
                        set_first = true;
                        QualitySettings.SetQualityLevel(3, true);
                        break;
                    }
                    ;
                case 5://ultra
                    {

                        GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 1f;
                        set_first = true;
                        QualitySettings.SetQualityLevel(5, true);
                        break;
                    }
                    ;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (set_first)
        {
            if (GameObject.Find("QualityScrollbar"))
            {
                // The thresholds split the bar into thirds: 0.2 gives level 0, 0.5 gives 3 and 0.9
                // gives 5, while exactly 0.33 counts as low and exactly 0.66 as medium.
                if (GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value >= 0f && GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value <= 0.33f)
                {
                    // Setting the level only when it differs avoids reapplying the quality every
                    // frame.
                    if (QualitySettings.GetQualityLevel() != 0)
                    {
                        QualitySettings.SetQualityLevel(0, true);
                        // Stored so that the next Start restores this choice.
                        quality_level = 0;
                    }
                }
                if (GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value > 0.33f && GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value <= 0.66f)
                {
                    if (QualitySettings.GetQualityLevel() != 3)
                    {
                        QualitySettings.SetQualityLevel(3, true);
                        quality_level = 3;
                    }
                }
                if (GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value > 0.66f && GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value <= 1f)
                {
                    if (QualitySettings.GetQualityLevel() != 5)
                    {
                        QualitySettings.SetQualityLevel(5, true);
                        quality_level = 5;
                    }
                }
            }
        }
        else
        //first time come to quality settings
        {
            // Retried each frame until the scrollbar exists; then set_first switches Update to
            // following the bar.
            if (GameObject.Find("QualityScrollbar"))
            {
                switch (quality_level)//graphics
                {
                    case 0://never used
                        {
                            GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 0f;
                            set_first = true;
                            QualitySettings.SetQualityLevel(0, true);
                            break;
                        }
                        ;
                    case 3://medium
                        {

                            GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 0.5f;
                            set_first = true;
                            QualitySettings.SetQualityLevel(3, true);
                            break;
                        }
                        ;
                    case 5://ultra
                        {

                            GameObject.Find("QualityScrollbar").GetComponent<Scrollbar>().value = 1f;
                            set_first = true;
                            QualitySettings.SetQualityLevel(5, true);
                            break;
                        }
                        ;
                }
            }
        }


    }


}
