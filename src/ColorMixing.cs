/*
 * Runs a color-mixing round in which the player picks two of four paint buckets with a pipette,
 * and the pair is judged against the level's target mix. ClickToBucket moves the pipette and sets
 * process to 1, each Process call fills it, NextProcess carries it to the mixing bucket and sets
 * process to 3, and Process then drains it back to 0. The second drop compares both picks with
 * ChackColorFinish, starting Process.Init on a match or resetting the round otherwise. Init must
 * run before Efects and Release, since it allocates the effect slots.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorMixing : BaseController
{


    /// <summary>
    /// Set in Awake to the latest instance, giving other code static access to this controller.
    /// </summary>
    public static ColorMixing Instance;

    public GameObject[] arrayBucketsColor;
    public GameObject[] arrayBucketsObject;

    /// <summary>
    /// Per-level data: four bucket colors, the indices color1 and color2 of the two buckets whose
    /// mix is the target, and colorBucketPeppa, which CreateBuckets overwrites with that mix.
    /// </summary>
    [System.Serializable]
    public struct ColorMix
    {
        public Color32[] colorBuckets;
        public Color32 colorBucketPeppa;
        public int color1;
        public int color2;
    }

    public ColorMix[] arrayLevelStrct;

    public GameObject colorGeneralBucket1;
    public GameObject colorGeneralBucket2;
    public GameObject pipetka;
    public GameObject colorPipetka;
    public GameObject colorPepaBucket;
    public GameObject finishEfects;
    public GameObject process1;
    public GameObject peppaAnimationsObject;
    public GameObject efectsBucket;
    public GameObject processOb;
    public GameObject generalBucket;

    /// <summary>
    /// Chosen in Awake by the int Random.Range, which excludes its upper bound, so 0 to 9, and
    /// arrayLevelStrct needs at least ten entries.
    /// </summary>
    public  int level;
    /// <summary>
    /// Counts picks in the current round, 1 after the first click and 2 after the second, reset to
    /// 0 by Release and after a wrong mix.
    /// </summary>
    private int fillProcess;
    private int tempColorNum1;
    private int tempColorNum2;
    /// <summary>
    /// Pipette state read by Process: 0 idle and accepting clicks, 1 filling, 7 moving to the
    /// mixing bucket, 3 draining.
    /// </summary>
    private int process;

    private Color32 tempColor;
    private GameObject[] efects;

    [HideInInspector]
    public GameObject background;
    private bool radioBuckets;
    private bool radioAnimations;
    private bool radioProcess;

    public ButtonController sounds_btn;
    public ButtonController music_btn;

    public GameObject wallet;
    public GameObject coin;

    public AudioSource pipetkaUP;
    public AudioSource pipetkaDown;
    public AudioSource finishSound2;
    public AudioSource music;
    public AudioSource walking;
    public AudioSource no;

    private GameObject ob;

    private void Awake()
    {
        Instance = this;
        level= Random.Range(0,10);
    }
    public override void Init()
    {

        // Stops tweens left from a previous round so their callbacks cannot change the fresh state
        // set below.
        DOTween.KillAll();

        AudioController.PlayMusic(music, music.clip, true);

        sounds_btn.Init();
        music_btn.Init();

        pipetka.SetActive(true);
        // Held true during the pipette's grow-and-settle intro and cleared when the second scale
        // tween ends, about 1.7 s in (0.2 delay + 0.5, then 0.5 delay + 0.5).
        radioProcess = true;
        fillProcess = 0;

        peppaAnimationsObject.GetComponent<Animations>().PlayAnimation();

        AudioController.PlaySound(walking.clip);

        pipetka.transform.localScale = new Vector3(0, 0, 0);
        pipetka.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.5f)
            .SetDelay(0.2f).SetEase(Ease.OutBack)
            .OnComplete(() =>
            {
                pipetka.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f)
                .SetDelay(0.5f).SetEase(Ease.OutBounce)
                .OnComplete(() =>
                {
                    radioProcess = false;
                });
            });

        colorPipetka.GetComponent<Image>().fillAmount = 0;
        colorGeneralBucket1.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
        colorGeneralBucket2.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
        radioAnimations = false;
        process = 0;
        radioBuckets = false;
        // -1 marks that no bucket has been picked yet.
        tempColorNum1 = -1;
        tempColorNum2 = -1;

        CreateBuckets();

        pipetka.transform.position = new Vector2(0, 2.7f);

        // Four slots, one per effect spawned by Efects; Release destroys them.
        efects = new GameObject[4];

        wallet.transform.position = new Vector3(-8.87f, -2.27f, 0);
        coin.transform.position = new Vector3(-2.5f, 0, 0);
        coin.transform.localScale = new Vector3(0, 0, 0);



    }

    /// <summary>
    /// Flags exposed for other code to read and set; this class sets RadioBuckets and
    /// RadioAnimations back to false when a drop drains or a wrong mix resets.
    /// </summary>
    public bool RadioBuckets
    {
        get
        {
            return radioBuckets;
        }

        set
        {
            radioBuckets = value;
        }
    }

    public bool RadioAnimations
    {
        get
        {
            return radioAnimations;
        }

        set
        {
            radioAnimations = value;
        }
    }

    public bool RadioProcess
    {
        get
        {
            return radioProcess;
        }

        set
        {
            radioProcess = value;
        }
    }





    /// <summary>
    /// Assumes at least four entries in both bucket arrays and in colorBuckets, and gives each
    /// Bucket component its color and its index 0 to 3. The target shown in colorPepaBucket is the
    /// average of the two buckets named by color1 and color2.
    /// </summary>
    private void CreateBuckets()
    {
        for (int i = 0; i < 4; i++)
        {
            arrayBucketsColor[i].GetComponent<SpriteRenderer>().color = arrayLevelStrct[level].colorBuckets[i];
            arrayBucketsObject[i].GetComponent<Bucket>().Color = arrayLevelStrct[level].colorBuckets[i];
            arrayBucketsObject[i].GetComponent<Bucket>().Number = i;
        }


        arrayLevelStrct[level].colorBucketPeppa = 
            Mixing(arrayLevelStrct[level].colorBuckets[arrayLevelStrct[level].color1], arrayLevelStrct[level].colorBuckets[arrayLevelStrct[level].color2]);

        colorPepaBucket.GetComponent<SpriteRenderer>().color = arrayLevelStrct[level].colorBucketPeppa;
       
    }

    public void Efects()
    {
        // Spawns four effects one after another: each step tweens process1 to the origin in 0.3 s
        // with delay 0.2 + 0.5·i, so spawns land at 0.5, 1.0, 1.5 and 2.0 s.
        int n = 4;
        float second1 = 0.3f;
        float second2 = 0.2f;

        for (int i = 0; i < n; i++)
        {
            // Copied so each callback fills its own slot; the shared loop variable would be 4 by
            // the time the callbacks run.
            int index = i;

            process1.transform
                .DOMove(new Vector3(0, 0, 0), second1, false)
                .SetEase(Ease.OutSine)
                .SetDelay(second2 + (second2 + second1) * i)
                .OnComplete(() =>
                {


                    // The int Range gives x from -6 to 5, the float Range gives y between 0 and
                    // 3.6, and z is -2.
                    efects[index] = Instantiate(finishEfects, new Vector3(UnityEngine.Random.Range(-6, 6),UnityEngine.Random.Range(3.6f,0),-2), Quaternion.identity) as GameObject;
                    efects[index].transform.parent = background.transform;
                });
        }


    }


    /// <summary>
    /// Accepted only while the second mixing bucket is still fully transparent and the pipette is
    /// idle.
    /// </summary>
    public void ClickToBucket(Color32 color, int numColor, Vector2 pos)
    {

        if (colorGeneralBucket2.GetComponent<SpriteRenderer>().color == new Color32(0, 0, 0, 0) && process == 0)
        {
            // Counted before the move so the callback knows whether this is the first or second
            // pick.
            fillProcess++;
            pipetka.transform.DOLocalMove(new Vector2(pos.x + 0.5f, pos.y + 1.4f), 0.3f).SetEase(Ease.OutSine)
            .OnComplete(() =>
            {

                colorPipetka.GetComponent<Image>().color = color;

                if (fillProcess == 1)
                {
                    tempColorNum1 = numColor;
                }
                if (fillProcess == 2)
                {
                    tempColorNum2 = numColor;
                }
                process = 1;

                AudioController.PlaySound(pipetkaUP.clip);

            });
        }
    }





    /// <summary>
    /// Averages each channel with rounding and forces full opacity. Example: (255,0,0) and
    /// (0,0,255) give 127.5 per mixed channel, which Mathf.RoundToInt rounds to the even 128, so
    /// (128,0,128,255). Sums are ints, so the largest, 510 × 0.5, still fits a byte.
    /// </summary>
    Color32 Mixing(Color32 color1, Color32 color2)
    {
        Color32 resultColor;

        resultColor.r = (byte)Mathf.RoundToInt((color1.r + color2.r) * 0.5f);
        resultColor.g = (byte)Mathf.RoundToInt((color1.g + color2.g) * 0.5f);
        resultColor.b = (byte)Mathf.RoundToInt((color1.b + color2.b) * 0.5f);
        resultColor.a = 255;

        return resultColor;
    }

    private void NextProcess()
    {

        // Moves the pipette above the second mixing bucket; on arrival, process 3 makes Process
        // drain it while the bucket is tinted.
        pipetka.transform.DOLocalMove(new Vector2(colorGeneralBucket2.transform.position.x + 0.5f, colorGeneralBucket2.transform.position.y + 1.6f), 0.6f).SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
                process = 3;

                AudioController.PlaySound(pipetkaDown.clip);

                // The first drop tints only bucket1, leaving bucket2 transparent so ClickToBucket
                // accepts the second pick.
                if (fillProcess == 1)
                {

                    colorGeneralBucket1.GetComponent<SpriteRenderer>().DOColor(colorPipetka.GetComponent<Image>().color, 0.4f)
                         .SetDelay(0.3f).SetEase(Ease.OutSine)
                        .OnComplete(() =>
                        {



                        });


                }

                if (fillProcess == 2)
                {
                    // Raised for the second drop; Process clears it when the pipette finishes
                    // draining.
                    radioAnimations = true;

                    colorGeneralBucket2.GetComponent<SpriteRenderer>().DOColor(colorPipetka.GetComponent<Image>().color, 0.4f)
                        .SetDelay(0.3f).SetEase(Ease.OutSine)
                        .OnComplete(() =>
                        {
                            generalBucket.transform.DOScale(new Vector3(2, 2, 2), 0.6f).SetEase(Ease.OutSine)
                            .OnComplete(() =>
                            {
                                generalBucket.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 0.6f).SetEase(Ease.OutSine)
                                .OnComplete(() =>
                                {
                                    processOb.transform.DOScale(new Vector2(0, 0), 0.2f).SetEase(Ease.OutSine)
                                    .OnComplete(() =>
                                    {
                                        // Order-insensitive check of the two picks against the
                                        // level's target pair.
                                        if (ChackColorFinish(tempColorNum1, tempColorNum2))
                                        {

                                            process1.GetComponent<Process>().Init();

                                        }
                                        else
                                        {


                                        // Random.Range(0, 2) is 0 or 1, so after the increment the
                                        // error sound and animation play on about half of wrong
                                        // mixes.
                                        int randomAnswear = Random.Range(0, 2);
                                            randomAnswear++;
                                            if (randomAnswear == 2)
                                            {
                                                ErrorActivation();
                                                randomAnswear = 0;
                                            }


                                            generalBucket.transform.DOScale(new Vector3(2, 2, 2), 0.6f).SetEase(Ease.OutSine)
                                            .OnComplete(() =>
                                            {
                                                generalBucket.transform.DOScale(new Vector3(1, 1, 1), 0.6f).SetEase(Ease.OutSine)
                                                .OnComplete(() =>
                                                {
                                                // Re-enables input only after the wrong-mix shake
                                                // finishes, with an empty mixing bucket and no picks
                                                // counted, so ClickToBucket takes a new round.
                                                radioAnimations = false;
                                                    radioBuckets = false;
                                                    fillProcess = 0;
                                                    colorGeneralBucket1.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
                                                    colorGeneralBucket2.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 0);
                                                });

                                            });
                                        }
                                    });
                                });

                            });
                        });




                }
            });





    }

    private void ErrorActivation()
    {
        AudioController.PlaySound(no.clip);
        peppaAnimationsObject.GetComponent<Animations>().PlayAnimationNo();
    }

    /// <summary>
    /// Matches in either order: with color1 2 and color2 0, picks 0 then 2 pass through the second
    /// test.
    /// </summary>
    private bool ChackColorFinish(int num1, int num2)
    {
        if (arrayLevelStrct[level].color1 == num1 && arrayLevelStrct[level].color2 == num2)
        {
            return true;
        }
        if (arrayLevelStrct[level].color1 == num2 && arrayLevelStrct[level].color2 == num1)
        {
            return true;
        }
        return false;
    }

    public override void Release()
    {
        // Kills tweens first so pending Efects callbacks cannot spawn into the array nulled below.
        DOTween.KillAll();
        for (int i = 0; i < 4; i++)
        {
            Destroy(efects[i]);
        }
        fillProcess = 0;
        Destroy(ob);
        efects = null;

    }

    /// <summary>
    /// Advances the pipette one step per call. Image clamps fillAmount to 0..1, so the exact
    /// comparisons with 1 and 0 are reached: filling at 0.02 takes about 50 calls, draining at 0.05
    /// about 20.
    /// </summary>
    public override void Process()
    {
        if (process == 1)
        {

            colorPipetka.GetComponent<Image>().fillAmount += 0.02f;
            if (colorPipetka.GetComponent<Image>().fillAmount == 1)
            {
                // 7 parks the state so neither branch runs again while NextProcess moves the
                // pipette.
                process = 7;



                NextProcess();

            }
        }

        if (process == 3)
        {
            colorPipetka.GetComponent<Image>().fillAmount -= 0.05f;
            if (colorPipetka.GetComponent<Image>().fillAmount == 0)
            {
                // Back to idle: clicks are accepted again and the bucket flags are cleared.
                process = 0;

                radioAnimations = false;
                radioBuckets = false;
                
            }
        }

    }
}
