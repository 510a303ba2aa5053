/*
 * Runs one coloring round for the picture picked by level, 0 to 9. Init builds the swatch panel
 * from arrayColorPanel, shows that level's Personag and collects its elements, then StartColor
 * flashes the target colors and fades them back before taps are allowed. Swatches
 * (ElementColorTable) set the active color and number, elements (Element) take them on tap, and
 * ChackElementsColor compares each element's number by index with
 * arrayPepaElements[level].arrayColorNum. Holding the help button shows the answer and releasing
 * it restores the player's colors; both share tempColor and the processColor and helpRadio flags
 * with StartColor. Process pulses the help button after idle time, and Efects and Release handle
 * the finish effects.
 */
using UnityEngine;
using DG.Tweening;

public class Coloring : BaseController
{
    /// <summary>
    /// Set in Awake so Element and ElementColorTable can reach the running controller; the last one
    /// awakened is the one they see.
    /// </summary>
    public static Coloring Instance;
    
    
    
    public Personag[] arrayPersonage;
    public Personag[] arrayPersonageTrojan;
    public bool modDev;

    /// <summary>
    /// Colors the elements had before a preview or hint, indexed like elements; StartColor fades
    /// back to them and ButtonHelpUp restores them.
    /// </summary>
    Color32[] tempColor;

    public bool isShowingHelp { get; set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Tints the pen sprite to show the selected color; called on each swatch tap and in Init with
    /// white.
    /// </summary>
    public void ChangeColorPen(Color32 color)
    {
        pen.GetComponent<SpriteRenderer>().color = color;
    }

    #region PublicMethod
    //Set property
    public int NumberAciveColor
    {
        get
        {
            return numberAciveColor;
        }
        set
        {
            numberAciveColor = value;
        }
    }

    public Color32 ColorActive
    {
        get
        {
            return colorActive;
        }
        set
        {
            colorActive = value;
        }
    }

    public int TimeActive
    {
        get
        {
            return timeActive;
        }
        set
        {
            timeActive = value;
        }
    }

    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
        }
    }
    #endregion
    
    /// <summary>
    /// Index of the current picture into arrayPersonage, arrayPepaElements and arrayColorPanel;
    /// NextLevel, PrevLevel and Element keep it in 0 to 9, wrapping at both ends.
    /// </summary>
    public int level;
    /// <summary>
    /// Level shown by the last CreatePepa, so the next call can hide it.
    /// </summary>
    private int oldLevel;
    
    //Game Object
    GameObject[] elements;
    
    public void InitButtonColor()
    {
    }

    public void SaveLevelsToJson()
    {
    }

    public void SaveToJson()
    {
    }
    
    //Gloabl
    private bool processColor;

    public bool ProcessColor
    {
        get
        {
            return processColor;
        }
        set
        {
            processColor = value;
        }
    }
    
    //Colors
    public PepaElements[] arrayPepaElements; 
    /// <summary>
    /// Per level, the colors of the swatches; entry i colors arrayObjectColor[i].
    /// </summary>
    public ColorPanel[] arrayColorPanel;



    /// <summary>
    /// Per level answer key: arrayColorNum[i] is the swatch number element i must carry for the
    /// picture to count as done.
    /// </summary>
    [System.Serializable]
    public struct PepaElements
    {
        public int[] arrayColorNum;
        public int[] arrayColorNumTrojan;
    }

    /// <summary>
    /// Per level palette; arrayColorPanel needs at least as many entries as arrayObjectColor, since
    /// CreateColorPanel reads one per swatch.
    /// </summary>
    [System.Serializable]
    public struct ColorPanel
    {
        public int countColor;
        public Color32[] arrayColorPanel;
        public Color32[] arrayColorPanelTrojan;
    }

    //Pen
    public Color32 colorActive;
    /// <summary>
    /// Swatch number of the selected color; -1 before any pick, which equals the number of an
    /// unpainted element.
    /// </summary>
    public int numberAciveColor;
    /// <summary>
    /// Whole second of the last tap; Process measures idle time from it.
    /// </summary>
    public int timeActive;
    /// <summary>
    /// Pulse counter for Process, grown by 0.04 per call while idle.
    /// </summary>
    private float k;
    /// <summary>
    /// True while help must stay off: from Init until the preview ends, and while a hint is held.
    /// </summary>
    bool helpRadio;

    //json
    public TextAsset jsn;
    private void Trojan()
    {
    }

    /// <summary>
    /// Turns element taps on or off; Init turns them off so the preview can't be painted over, and
    /// StartColor turns them back on.
    /// </summary>
    void COlliderElements(bool value)
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].GetComponent<PolygonCollider2D>().enabled = value;
        }
    }
    
    /// <summary>
    /// Order matters: the swatches need their numbers and colors and CreatePepa must have gathered
    /// the elements before StartColor matches one against the other.
    /// </summary>
    public override void Init()
    {
        AudioController.PlayMusic(music,music.clip,true);
        // Stops any tweens still running from an earlier round before new ones start.
        DOTween.KillAll();
        k = 0;

        // Starts the idle clock now so the help pulse waits a full 10 s.
        timeActive = Mathf.FloorToInt(Time.time);

        // Help stays unusable until StartColor's fade back ends.
        buttonHelp.GetComponent<BoxCollider2D>().enabled = false;

        sounds_btn.Init();
        music_btn.Init();

        // Four slots, one per effect that Efects spawns and Release destroys.
        efects = new GameObject[4];
        helpRadio = true;
        processColor = false;

        // White with number -1 means a tap before any swatch pick paints an element as unpainted.
        colorActive = new Color32(255, 255, 255, 255);
        ChangeColorPen(colorActive);
        numberAciveColor = -1;

        CreateColorPanel();
        
        CreatePepa();

        //Processs
        COlliderElements(false);
        StartColor();
        // Puts wallet and coin back at their starting spots, the coin hidden at zero scale.
        wallet.transform.position = new Vector3(-8.87f, -2.27f, 0f);
        coin.transform.position = new Vector3(-2.5f, 0, 0);
        coin.transform.localScale = Vector3.zero;
    }
    
    /// <summary>
    /// Steps to the next picture, 9 wrapping to 0, and reloads the Coloring scene so Init builds
    /// it; PrevLevel does the same backward, 0 wrapping to 9.
    /// </summary>
    public void NextLevel()
    {
        level++;
        if(level > 9)
        {
            level= 0;
        }
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring);
    }
    
    public void PrevLevel()
    {
        level--;
        if(level < 0)
        {
            level = 9;
        }
        GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring);
    }

    void PersonageInit()
    {
    }
    
    //Button Help
    public GameObject buttonHelp;

    /// <summary>
    /// Shows the answer while held: saves the current colors, then sets each element to the color
    /// of the swatch whose number equals its target in arrayColorNum. Ignored during the preview,
    /// while a hint is already shown, and before StartColor has finished. Example: if element 2's
    /// target is 3, it takes the color of the swatch numbered 3; a target of -1 takes the last
    /// swatch's color.
    /// </summary>
    public void ButtonHelpDown()
    {
        if(!helpRadio && !processColor)
        {
            processColor = true;
            helpRadio = true;

            // Stops all tweens, the help pulse included, before recoloring.
            DOTween.KillAll();
            tempColor = new Color32[elements.Length];
            for (int i = 0; i < elements.Length; i++)
            {
                tempColor[i] = elements[i].GetComponent<SpriteRenderer>().color;
            }
            for (int i = 0; i < elements.Length; i++)
            {
                for (int j = 0; j < arrayObjectColor.Length; j++)
                {
                    if(arrayObjectColor[j].GetComponent<ElementColorTable>().NumberColor == arrayPepaElements[level].arrayColorNum[i])
                    {
                        elements[i].GetComponent<SpriteRenderer>().color =  arrayObjectColor[j].GetComponent<ElementColorTable>().Color32pn;

                           elements[i].GetComponent<SpriteRenderer>().color = arrayObjectColor[j].GetComponent<ElementColorTable>().Color32pn;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Puts back the colors saved by ButtonHelpDown, then clears processColor and helpRadio inside
    /// the loop so help can be used again.
    /// </summary>
    public void ButtonHelpUp()
    {
        int g = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            
                elements[i].GetComponent<SpriteRenderer>().color = tempColor[i];
          
            

            g++;
            if (g == elements.Length - 1)
            {
                processColor = false;
                helpRadio = false;
            }
        }
    }

    /// <summary>
    /// Previews the answer: saves each element's current color, which is white after InitPeronage,
    /// fades matching elements to their target swatch color, then fades every element back over 1
    /// s. Both tweens are queued at once; the 1 s delay keeps the fade back from starting until the
    /// 0.2 s fade in is over.
    /// </summary>
    public void StartColor()
    {
       
        processColor = true;
        tempColor = new Color32[elements.Length];
        DOTween.KillAll();
        for (int i = 0; i < elements.Length; i++)
        {
            tempColor[i] = elements[i].GetComponent<SpriteRenderer>().color;
        }
        for (int i = 0; i < elements.Length; i++)
        {
            for (int j = 0; j < arrayObjectColor.Length; j++)
            {
                if (arrayObjectColor[j].GetComponent<ElementColorTable>().NumberColor == arrayPepaElements[level].arrayColorNum[i])
                {
                   
                     // Each matching part fades to its target in 0.2 s; the help button is enabled
                     // with the taps, after the fade back, so a hint can't kill the fade's tweens.
                     elements[i].GetComponent<SpriteRenderer>().DOColor(arrayObjectColor[j].GetComponent<ElementColorTable>().Color32pn, 0.2f).SetEase(Ease.OutCirc).OnComplete(() =>
                        {
                        });
                        
                    
                }
            }
        }
        // Shared by the closures below, and separate from the field k used by Process.
        int k = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            
                elements[i].GetComponent<SpriteRenderer>().DOColor(tempColor[i], 1).SetEase(Ease.InCirc).SetDelay(1f).OnComplete(() =>
                {
                    k++;
                    if (k == elements.Length - 1)
                    {
                        COlliderElements(true);
                        buttonHelp.GetComponent<BoxCollider2D>().enabled = true;
                        processColor = false;
                        helpRadio = false;
                    }
                });
            
        }
    }

    /// <summary>
    /// Done when every element's number equals its entry in arrayColorNum, compared by index, so
    /// Personag's element order must match the answer key. An element left at -1 only passes where
    /// its target is -1.
    /// </summary>
    public bool ChackElementsColor()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            if(elements[i].GetComponent<Element>().NumColor != arrayPepaElements[level].arrayColorNum[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Hides the next picture, skipped at level 9, and the previous one, then shows and resets the
    /// current one and copies its elements in Personag order, the order ChackElementsColor and the
    /// help methods rely on.
    /// </summary>
    void CreatePepa()
    {
        if(level != 9)
            arrayPersonage[level + 1].EnabledPeronage(false);
        
        arrayPersonage[oldLevel].EnabledPeronage(false);
        arrayPersonage[level].EnabledPeronage(true);
        arrayPersonage[level].InitPeronage();
        oldLevel = level;

        elements = new GameObject[arrayPersonage[level].LenghtArrayElement()];
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = arrayPersonage[level].getElements(i).gameObject;
        }
    }
    
    private GameObject[] efects;
    public GameObject efectsFinish;
    public GameObject process;

    /// <summary>
    /// Plays the finish: closes help and element taps so nothing changes after the win, stops the
    /// music, then chains four 0.3 s moves of process to the origin with growing delays, spawning
    /// one efectsFinish at the end of each. With delays of 0.1, 0.2, 0.3 and 0.4 s the spawns land
    /// near 0.4, 0.9, 1.5 and 2.2 s, all before Element's scene reload at about 4 s.
    /// </summary>
    public void Efects()
    {
        buttonHelp.GetComponent<BoxCollider2D>().enabled = false;
        AudioController.PlaySound(finishSound.clip, Vector3.zero);
        AudioController.StopMusic(music);
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].GetComponent<PolygonCollider2D>().enabled = false;
        }
        
        process.transform.DOMove(new Vector3(0f, 0f, 0f), 0.3f, false).SetEase(Ease.OutCirc).SetDelay(0.1f).OnComplete(() =>
        {
            
            // Random x between 0 and 6 at height 2.2, parented under self; the other three spawns
            // repeat this.
            efects[0] = Instantiate(efectsFinish, new Vector3(Random.Range(0f, 6f), 2.2f, -2f), Quaternion.identity) as GameObject;
            efects[0].transform.parent = self.transform;
            
            process.transform.DOMove(new Vector3(0f, 0f, 0f), 0.3f, false).SetEase(Ease.OutCirc).SetDelay(0.2f).OnComplete(() =>
            {
             
                efects[1] = Instantiate(efectsFinish, new Vector3(Random.Range(0f, 6f), 2.2f, -2f), Quaternion.identity) as GameObject;
                efects[1].transform.parent = self.transform;
               

                process.transform.DOMove(new Vector3(0f, 0f, 0f), 0.3f, false).SetEase(Ease.OutCirc).SetDelay(0.3f).OnComplete(() =>
                {
                  
                    efects[2] = Instantiate(efectsFinish, new Vector3(Random.Range(0f, 6f), 2.2f, -2f), Quaternion.identity) as GameObject;
                    efects[2].transform.parent = self.transform;


                    process.transform.DOMove(new Vector3(0f, 0f, 0f), 0.3f, false).SetEase(Ease.OutCirc).SetDelay(0.4f).OnComplete(() =>
                    {
                        efects[3] = Instantiate(efectsFinish, new Vector3(Random.Range(0f, 6f), 2.2f, -2f), Quaternion.identity) as GameObject;
                        efects[3].transform.parent = self.transform;
                    });
                    
                });
            });
        });
    }

    //Objecrt Panel
    public GameObject[] arrayObjectColor;

    /// <summary>
    /// Colors each swatch from this level's palette and numbers it by index, except the last, which
    /// gets -1. With five swatches the numbers are 0, 1, 2, 3 and -1, so the last swatch paints
    /// elements with the same number an unpainted element carries.
    /// </summary>
    private void CreateColorPanel()
    {
        for (int i = 0; i < arrayObjectColor.Length; i++)
        {
            arrayObjectColor[i].GetComponent<SpriteRenderer>().color = arrayColorPanel[level].arrayColorPanel[i];

            if (i == arrayObjectColor.Length - 1)
            {
                arrayObjectColor[i].GetComponent<ElementColorTable>().NumberColor = -1;

            }
            else
            {
                arrayObjectColor[i].GetComponent<ElementColorTable>().NumberColor = i;
            }

            arrayObjectColor[i].GetComponent<ElementColorTable>().Color32pn = arrayColorPanel[level].arrayColorPanel[i];
        }
    }
    
    
    /// <summary>
    /// Destroys the four finish effects and drops both arrays; Init allocates efects again and
    /// CreatePepa rebuilds elements.
    /// </summary>
    public override void Release()
    {
        for (int i = 0; i < 4; i++)
        {
            Destroy(efects[i]);
        }
        elements = null;
        efects = null;
    }
    
    #region Menu
    
    public GameObject pen;
    public GameObject wallet;
    public GameObject coin;
    
    /// <summary>
    /// Hands wallet and coin to MoneyController when a picture is done.
    /// </summary>
    public void AddFinishMoney()
    {
       MoneyController.Instance.AddCash(wallet,coin);
    }

    #endregion

    public GameObject prefabElement;
    public GameObject personage;
    
    public ButtonController sounds_btn;
    public ButtonController music_btn;
    
    public GameObject pol;
    
    private Vector2 defPositions;

    public AudioSource click1;
    public AudioSource click2;
    public AudioSource finishSound;
    public AudioSource music;
   
   
    
	public override void Process () 
	{
	    // After more than 10 s without a tap, the help button pulses 25 frames after the last pulse
	    // ended; any tap resets the scale and k.
	    if (Time.time - timeActive > 10)
	    {
	        k += 0.04f;
	        if (Mathf.FloorToInt(k) == 1)
	        {
	            k = 2;
	            buttonHelp.transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.2f).SetEase(Ease.InBounce).OnComplete(() =>
	            {
	                buttonHelp.transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InBounce).OnComplete(() =>
	                {
	                    // Reset only when the pulse finishes; k was set past 1 at its start, so
	                    // no further pulse starts until then.
	                    k = 0;
	                });
	            });
	        }
	    }
	    else
	    {
	        k = 0;
	        buttonHelp.transform.localScale = Vector3.one;
	    }
	}
}
