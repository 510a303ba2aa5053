/*
 * Runs a memory pairs game. Init sizes the arrays for the current level's grid. CreateArraySprite
 * deals each chosen sprite to two random slots with a shared pair index, and CreateCarte spawns
 * the cards, shows them face up, then turns them down and sets Start. Each CarteElement tap goes
 * through CountActiveCard and, once its flip ends, through CheckCarte, which removes a matching
 * pair or turns a wrong pair back. Clearing every pair pays coins, advances the level and reloads
 * the scene, and tweens on process are used mainly for their delays and OnComplete callbacks.
 */
using UnityEngine;
using DG.Tweening;

public class Carte : BaseController
{
	/// <summary>
	/// Set in Awake; CarteElement reaches the game through it.
	/// </summary>
	public static Carte Instance;
    public GameObject prefabCarte;
    public GameObject objectsPoints;
    public GameObject efectsFinish;
    public Sprite[] arraySpriteCarte;
    /// <summary>
    /// Flips granted by CountActiveCard and not yet given back; CarteElement lowers it when a card
    /// is turned down by hand.
    /// </summary>
    public int countActiveCard;
    public GameObject process;
    int setActiveIndecator;
    int setActiveNumber;
    /// <summary>
    /// True while CheckCarte handles a pair of two; CarteElement ignores taps until it is cleared.
    /// </summary>
    bool activeNextProcess;
    public GameObject efect1;
    public GameObject wallet;
    public GameObject coin;
    public ButtonController sounds_btn;
    public ButtonController music_btn;
    public int level;

	GameObject[] arrayCartes;
    GameObject[] bullEfects;
    Sprite[] arraySpriteToGame;
    Sprite[] tempArraySpriteToGame;
    int[] tempArrayIndecator;
    /// <summary>
    /// Pairs removed this round; the round ends when it reaches half the card count.
    /// </summary>
    int countDestroyCard;
    /// <summary>
    /// One layout per level, indexed by level; level wraps after 6, so seven entries are used.
    /// </summary>
    public PepaElements[] arrayPepaElementsLevel;
    public AudioSource finishSound;
    public AudioSource music;
    public AudioSource thrw;
    /// <summary>
    /// Set only after the preview ends; CarteElement accepts no taps before that.
    /// </summary>
    bool start;
    public AudioSource bull;

    /// <summary>
    /// Grid size and the position of the first card for one level; cards sit 1.75 units apart in
    /// each direction.
    /// </summary>
    [System.Serializable]
    public struct PepaElements
    {
        public int countCarteH;
        public int countCarteV;
        public Vector2 Pos;
    }

    void Awake()
    {
        Instance = this;
    }

    public bool ActiveNextProcess
    {
        set
        {
            activeNextProcess = value;
        }
        get
        {
            return activeNextProcess;
        }
    }

    public bool Start
    {
        set
        {
            start = value;
        }
        get
        {
            return start;
        }
    }

    public int Level
    {
        set
        {
            level = value;
        }
        get
        {
            return level;
        }
    }

    void CreateCarte()
    {
    	int count = 0;
    	// Cards are numbered column by column: card (h, v) gets index h * countCarteV + v, which
    	// is also its Number, so arrayCartes[Number] finds it again. Example: with 3 rows, column
    	// 1 row 2 is card 5.
    	for (int h = 0; h < arrayPepaElementsLevel[level].countCarteH; h++)
    	{
    		for (int v = 0; v < arrayPepaElementsLevel[level].countCarteV; v++)
    		{
    			arrayCartes[count] = Instantiate (prefabCarte, new Vector3 (arrayPepaElementsLevel[level].Pos.x + h * 1.75f, arrayPepaElementsLevel[level].Pos.y + v * 1.75f, -2f), Quaternion.identity);
    			arrayCartes[count].GetComponent<CarteElement>().Image = arraySpriteToGame[count];
                arrayCartes[count].GetComponent<CarteElement>().Indecator = tempArrayIndecator[count];
                arrayCartes[count].GetComponent<CarteElement>().Number = count;
    			arrayCartes[count].transform.parent = objectsPoints.transform;
                // Rotating to 180 shows the face, so each round starts with all cards shown.
                arrayCartes[count].transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f).SetEase(Ease.InOutCubic);

    			count++;
    		}
    	}
    	int l = 0;
        // This zero-length move only waits 2 seconds, the preview time, before the cards are
        // turned face down.
        process.transform.DOLocalMove(new Vector2(0f, 0f), 0f).SetDelay(2f).SetEase(Ease.OutCirc).OnComplete(() => { 
            while (l < arrayCartes.Length)
            {
                if (arrayCartes[l])
                {
                    arrayCartes[l].transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
                    l++;
                }
                else
                {
                    break;
                }
            }
            // Taps are let in half a second later, when the 0.5 second turn-down rotations have
            // ended.
            process.transform.DOLocalMove(new Vector2(0f, 0f), 0.1f).SetDelay(0.5f).SetEase(Ease.OutCirc).OnComplete(() => { start = true; });
        });
    }

    public bool CheckElementOfArray(Sprite[] array, Sprite element)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == element)
            {
                return true;
            }
        }
        return false;
    }

    void CreateArraySprite()
    {
        Sprite element;
        int i = 0;
        int index = 0;
        // Picks count / 2 distinct sprites, never drawing index 0 of arraySpriteCarte and retrying
        // on repeats, so the array must hold at least that many distinct sprites besides entry 0.
        // Example: a 4 by 3 grid needs 6.
        while (i < (arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV) / 2f)
        {
            element = arraySpriteCarte[Random.Range(1, arraySpriteCarte.Length)];
            if (!CheckElementOfArray(tempArraySpriteToGame, element))
            {
                tempArraySpriteToGame[i] = element;
                i++;
            }
        }
        i = 0;
        // Puts each chosen sprite into a random empty slot, retrying until it lands on one; this
        // relies on arraySpriteToGame starting all null, which Init ensures by allocating it anew.
        while (i < tempArraySpriteToGame.Length)
        {
            index = Random.Range(0, arraySpriteToGame.Length);
            if (arraySpriteToGame[index] == null)
            {
                arraySpriteToGame[index] = tempArraySpriteToGame[i];
                // The pair index is i, the sprite's place in tempArraySpriteToGame, so both copies
                // of a sprite get the same value, which CheckCarte compares.
                tempArrayIndecator[index] = i;
                i++;
            }
        }
        i = 0;
        // A second pass places each sprite again, so every sprite appears twice. Example: 12 cards
        // give six sprites with pair indexes 0 to 5, each on two cards.
        while (i < tempArraySpriteToGame.Length)
        {
            index = Random.Range(0, arraySpriteToGame.Length);
            if (arraySpriteToGame[index] == null)
            {
                arraySpriteToGame[index] = tempArraySpriteToGame[i];
                tempArrayIndecator[index] = i;
                i++;
            }
        }
    }

    /// <summary>
    /// Scans all cards for those marked Active, which CarteElement sets when a flip has ended, and
    /// acts only once two are found.
    /// </summary>
    public void CheckCarte(int indecator, int number)
    {
        // Holds at most two face-up cards; CountActiveCard keeps the flips to two, so no third
        // card is active here.
        GameObject[] element = new GameObject[2];
        int count = 0;
        for (int i = 0; i < arrayCartes.Length; i++)
        {
            // Removed cards are destroyed objects and test false here, so they are skipped.
            if (arrayCartes[i])
            {
                if (arrayCartes[i].GetComponent<CarteElement>().Active)
                {
                    element[count] = arrayCartes[i];
                    count++;
                }
            }
        }
        if (count == 2)
        {
            // Blocks taps until the pair is resolved, in either branch.
            activeNextProcess = true;
            if (element[0].GetComponent<CarteElement>().Indecator == element[1].GetComponent<CarteElement>().Indecator)
            {
                bullEfects = new GameObject[2];
                // Waits 0.2 seconds so the second card is seen before the pair vanishes.
                process.transform.DOLocalMove(new Vector2(0f, 0f), 0.2f).SetEase(Ease.OutCirc).OnComplete(() => {
                    bullEfects[0] = Instantiate(efect1, new Vector3(arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.position.x, arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.position.y, -2f), Quaternion.identity);
                    bullEfects[1] = Instantiate(efect1, new Vector3(arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.position.x, arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.position.y, -2f), Quaternion.identity);
                    AudioController.PlaySound(bull.clip);
                    Destroy(arrayCartes[element[0].GetComponent<CarteElement>().Number]);
                    Destroy(arrayCartes[element[1].GetComponent<CarteElement>().Number]);
                    // The effects go about half a second later: a 0.4 second delay plus the 0.1
                    // second scale tween.
                    process.transform.DOScale(new Vector2(0f, 0f), 0.1f).SetDelay(0.4f).SetEase(Ease.OutCirc).OnComplete(() => { Destroy(bullEfects[0]); Destroy(bullEfects[1]); });
                    count = 0;
                    ActiveNextProcess = false;
                    countActiveCard = 0;
                    countDestroyCard++;
                    // Example: a 4 by 3 grid ends on the sixth pair.
                    if (countDestroyCard >= (arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV) / 2f)
                    {
                        efectsFinish.SetActive(true);
                        AudioController.PlaySound(finishSound.clip);
                        AudioController.StopMusic(music);
                        MoneyController.Instance.AddCash(wallet, coin);
                        // Level moves on before the reload so the next Init builds the next
                        // layout.
                        level++;
                        if (level > 6)
                        {
                            level = 0;
                        }

                        // Two seconds pass for the finish effects before the scene is loaded
                        // again.
                        process.transform.DOLocalMove(new Vector2(0f, 0f), 2f).SetEase(Ease.OutCirc).OnComplete(() =>
                        {
                            GameManager.Instance.LayoutTransition(GameManager.Scenes.Carte);
                        });
                    }
                });
            }
            else
            {
                // A wrong pair stays face up for 0.1 seconds, then both cards turn down in 0.4
                // seconds.
                process.transform.DOLocalMove(new Vector2(0f, 0f), 0.1f).SetEase(Ease.OutCirc).OnComplete(() =>
                {
                    arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
                    arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(()=> {
                        // Flags and the flip count are cleared only when the turn ends, so no card
                        // can be tapped while the two are still turning.
                        element[0].GetComponent<CarteElement>().Active = false;
                        element[1].GetComponent<CarteElement>().Active = false;
                        element[0].GetComponent<CarteElement>().Radio = false;
                        element[1].GetComponent<CarteElement>().Radio = false;
                        ActiveNextProcess = false;
                        countActiveCard = 0;
                        count = 0;
                    });
                });
            }
        }
    }

    /// <summary>
    /// Counts the cards face up or turning: a flip is allowed, and counted, only while fewer than
    /// two are. A card turned back gives its flip back.
    /// </summary>
    public bool CountActiveCard()
    {
        countActiveCard++;
        // Example: with two flips granted, a third call raises the count to 3, takes it back to 2
        // and refuses.
        if (countActiveCard > 2)
        {
            countActiveCard--;
            return false;
        }
        return true;
    }

    public override void Init()
    {
        efectsFinish.SetActive(false);
        start = false;
        AudioController.PlayMusic(music, music.clip, true);
        countActiveCard = 0;
        activeNextProcess = false;
        setActiveIndecator = -1;
        countDestroyCard = 0;
        setActiveNumber = -1;
        sounds_btn.Init();
        music_btn.Init();
        arrayCartes = new GameObject[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
        arraySpriteToGame = new Sprite[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
        // Holds one sprite per pair: count / 2, rounded down.
        tempArraySpriteToGame = new Sprite[Mathf.FloorToInt((arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV) / 2f)];
        tempArrayIndecator = new int[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
        // The deal must come before CreateCarte, which reads the sprites and pair indexes by slot.
        CreateArraySprite();
        CreateCarte();
        wallet.transform.position = new Vector3(-8.87f, -2.27f, 0f);
        coin.transform.position = new Vector3(-2.5f, 0f, 0f);
        // The wallet and coin are placed anew each round, with the coin hidden at zero scale.
        coin.transform.localScale = Vector3.zero;
    }

    public override void Release()
    {
        for (int i = 0; i < arrayCartes.Length; i++) Destroy(arrayCartes[i]);
        for (int i = 0; i < tempArrayIndecator.Length; i++) tempArrayIndecator[i] = 0;
        arrayCartes = null;
        tempArrayIndecator = null;
    }

    public override void Process()
    {
        
    }
}
