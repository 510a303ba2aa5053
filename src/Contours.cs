/*
 * Runs a connect-the-dots level. Play reads the current level's point count and coordinates from
 * the jsn JSON asset, spawns numbered point objects that pop in one after another, and enables
 * their colliders near the end of the pop-ins. Point objects then change the shared state held
 * here (active, first and last point numbers, label counter, touch flag) through the public
 * properties. On each call, Process stretches the active point's line to the touch. When Point
 * sets Finish, Process runs the finish sequence once: effects, reveal of the picture, a coin
 * reward and a move to the next level. Init must run before Process or Release, since Play is what
 * fills points and countPoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using LitJson;
using System.Globalization;

public class Contours : BaseController
{
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Public объявление
    public static Contours Instance;
    /// <summary>
    /// Holds one level's point positions as invariant-culture strings, row 0 for x and row 1 for y,
    /// with one column per point; SaveLevelsToJson fills the entry for the current level.
    /// </summary>
    [System.Serializable]
    public struct LevelPref
    {
        public string[,] positionsPoint;
    }
    /// <summary>
    /// Indexed by level, so it needs an entry for the current level before SaveLevelsToJson is
    /// called.
    /// </summary>
    public LevelPref[] arrayLevelPoint;


    //Private объявление
    private int countPoint;
    /// <summary>
    /// Set through the Finish property by Point when the contour closes; while true, Process stops
    /// drawing the following line.
    /// </summary>
    private bool finish;
    private bool activeTouch;
    private bool direction = false;
    /// <summary>
    /// Next label to show on a reached point; starts at 1 and Point increments it after each label,
    /// so labels give the order in which points were reached.
    /// </summary>
    private int numberText;
    private bool start;
    /// <summary>
    /// Index of the point whose line follows the touch; -1 means no start point has been chosen,
    /// which is the case that lets Point.OnTouchDown pick one.
    /// </summary>
    private int activeNumber;
    /// <summary>
    /// The trace closes when the active point equals lastPointNumber and the drag moves onto
    /// firstPointNumber; last is first minus one, wrapping to countPoint - 1.
    /// </summary>
    private int firstPointNumber;
    private int PointNumber;
    private int lastPointNumber;
    /// <summary>
    /// Scratch array Takeover uses to reverse points.
    /// </summary>
    private GameObject[] temp;
    public int level;
    /// <summary>
    /// startGame turns true when the pop-ins reach the collider step, then Process lowers timeSp by
    /// 0.01 per call and clears startGame once it reaches zero, about 100 calls after starting at
    /// 1.
    /// </summary>
    private bool startGame;
    private float timeSp;
    /// <summary>
    /// One-shot flag: the Finish setter raises it together with finish, and FinishActive clears it,
    /// so Process starts the finish sequence only once.
    /// </summary>
    private bool processFinish;
    /// <summary>
    /// The four finish effects spawned by Efects; Release destroys them.
    /// </summary>
    private GameObject[] efects;
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Инспектор объявление
    public float animationSpeed;
    public GameObject background;
    public TextAsset jsn;
    public GameObject objectMal;
    public Sprite[] arraySpriteObj;
    public Sprite[] arraySpriteFon;
    public GameObject listPoint;
    /// <summary>
    /// Replaced by Play with newly spawned points; each index equals that Point's Number, an order
    /// Takeover restores after it renumbers.
    /// </summary>
    public GameObject[] points;
    public GameObject body;
    public GameObject wallet;
    public GameObject coin;
    public GameObject pointPrefab;
    public GameObject efectsFinish;
    public GameObject process;
    public GameObject text;
    public ButtonController sounds_btn;
    public ButtonController music_btn;
    public AudioSource bull, finishSound, music;

    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Получить set объявление
    public int ActiveNumber
    {
        get { return activeNumber; }
        set { activeNumber = value; }
    }
    public bool Finish
    {
        get { return finish; }
        // Raising Finish also arms processFinish, which Process consumes once.
        set { finish = value; processFinish = value; }
    }
    public bool Direction
    {
        get { return direction; }
        set { direction = value; }
    }
    public bool Start
    {
        get { return start; }
        set { start = value; }
    }
    public int NumberText
    {
        get { return numberText; }
        set { numberText = value; }
    }
    public int FirstPointNumber
    {
        get { return firstPointNumber; }
        set { firstPointNumber = value; }
    }
    public int LastPointNumber
    {
        get { return lastPointNumber; }
        set { lastPointNumber = value; }
    }
    public int CountPoint
    {
        get { return countPoint; }
        set { countPoint = value; }
    }
    public bool ActiveTouch
    {
        get { return activeTouch; }
        set { activeTouch = value; }
    }

    /// <summary>
    /// Sets the static Instance used by Point and FonActive, and picks a starting level from 0 to
    /// 9, since the integer Random.Range excludes its upper bound.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        level = Random.Range(0, 10);
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод инитиализации уровня
    public override void Init()
    {
        // Play is called before the state resets because it sets points and countPoint, which the
        // line reset below loops over; the picture starts fully transparent until FinishActive
        // shows it.
        ManagerGoogle.Instance.HideSmallBanner();
        sounds_btn.Init();
        music_btn.Init();
        numberText = 1;
        objectMal.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0f);
        start = false;
        AudioController.PlayMusic(music, music.clip, true);
        efects = new GameObject[4];
        startGame = false;
        timeSp = 1f;
        processFinish = false;
        Play(); //повтор уровня
        direction = false; //направление точек сначало
        firstPointNumber = -1;
        activeTouch = false;
        finish = false;
        activeNumber = -1;
        lastPointNumber = -1;
        // Collapses each point's line onto its own point so no segment shows until a drag begins.
        for (int i = 0; i < countPoint; i++)
        {
            points[i].GetComponent<LineRenderer>().SetPosition(0, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1f));
            points[i].GetComponent<LineRenderer>().SetPosition(1, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1f));
        }
        // Wallet and coin go back to fixed start positions, with the coin hidden at zero scale,
        // before MoneyController.AddCash uses them at the end of the level.
        wallet.transform.position = new Vector3(-8.87f, -2.27f, 0f);
        coin.transform.position = new Vector3(-2.5f, 0f, 0f);
        coin.transform.localScale = Vector3.zero;
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод сохранения позиций точек
    public void SaveLevelsToJson()
    {
        // Row 0 gets x and row 1 gets y for each point, the same layout Play reads from
        // PositionsPoints; invariant culture keeps '.' as the decimal mark.
        arrayLevelPoint[level].positionsPoint = new string[2, points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            arrayLevelPoint[level].positionsPoint[0, i] = points[i].transform.position.x.ToString(CultureInfo.InvariantCulture);
            arrayLevelPoint[level].positionsPoint[1, i] = points[i].transform.position.y.ToString(CultureInfo.InvariantCulture);
        }
        SaveToJson();
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    public void SaveToJson()
    {
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    public void LevelSave()
    {

    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод чтения уровня
    private void Play()
    {
        // Counts completed pop-in tweens; all completion closures share this local.
        int countDown = 0;
        // Expects level[level] to hold CountPoint and PositionsPoints, a two-row array of x and y
        // values.
        JsonData JSON = JsonMapper.ToObject(jsn.text);
        int countPointTemp = 0;
        countPointTemp = int.Parse(JSON["level"][level]["CountPoint"].ToString());
        countPoint = countPointTemp;
        points = new GameObject[countPoint];
        Vector2[] positionsPoint = new Vector2[countPointTemp];
        for (int p = 0; p < countPointTemp; p++)
        {
            // The data file stores '.' decimals, read the same whatever the device's culture.
            positionsPoint[p].x = float.Parse(JSON["level"][level]["PositionsPoints"][0][p].ToString(), CultureInfo.InvariantCulture);
            positionsPoint[p].y = float.Parse(JSON["level"][level]["PositionsPoints"][1][p].ToString(), CultureInfo.InvariantCulture);
        }
        // Both sprite arrays are indexed by level, so each needs an entry for every level index, 0
        // to 9 as Awake and FinishActive keep it.
        objectMal.GetComponent<SpriteRenderer>().sprite = arraySpriteObj[level];
        background.GetComponent<SpriteRenderer>().sprite = arraySpriteFon[level];
        for (int i = 0; i < countPointTemp; i++)
        {
            // Points spawn at z -2 with colliders off, so no touch reaches them during the pop-in;
            // Number is the spawn index.
            points[i] = Instantiate(pointPrefab, new Vector3(positionsPoint[i].x, positionsPoint[i].y, -2f), Quaternion.identity) as GameObject;
            points[i].GetComponent<CircleCollider2D>().enabled = false;
            points[i].GetComponent<Point>().Number = i;
            points[i].transform.parent = listPoint.transform;

            // The label sits slightly up and right of its point, is parented to it, and stays
            // hidden until Point shows it.
            GameObject txt = Instantiate(text, new Vector3(points[i].transform.position.x + 0.079f, points[i].transform.position.y + 0.09f, -2f), Quaternion.identity) as GameObject;
            txt.transform.parent = points[i].transform;
            points[i].GetComponent<Point>().SetTextNumber(txt);
            points[i].transform.localScale = new Vector3(0f, 0f, 0f);
            // Each point grows from zero after 0.5 + 0.2 × i seconds, so with 5 points the pop-ins
            // start at 0.5, 0.7, 0.9, 1.1 and 1.3 s.
            points[i].transform.DOScale(new Vector3(1f,1f,1f), 0.3f).SetEase(Ease.OutBounce).SetDelay(0.5f + i * 0.2f).OnComplete(() =>
            {
                countDown++;
                AudioController.PlaySound(bull.clip);
                // Colliders are enabled when countDown reaches countPoint - 1; with 5 points that
                // is when the fourth pop-in completes.
                if (countDown == countPoint - 1)
                {
                    startGame = true;
                    ChackColliderPoint(true);
                }
            });
        }
    }
    
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод выхода из уровня и очищения данных
    public override void Release()
    {
        // Destroys the four effects spawned by Efects before the state is cleared.
        for (int i = 0; i < 4; i++)
        {
            Destroy(efects[i]);
        }
        numberText = 1;
        objectMal.transform.localScale = new Vector3(1f, 1f, 1f);
        direction = false;
        firstPointNumber = -1;
        activeNumber = -1;
        lastPointNumber = -1;
        activeTouch = false;
        finish = false;
        countPoint = points.Length;
        for (int i = 0; i < points.Length; i++)
        {
            points[i].GetComponent<LineRenderer>().SetPosition(0, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1f));
            points[i].GetComponent<LineRenderer>().SetPosition(1, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1f));
        }
        // Points are destroyed and the array dropped, then DOTween.KillAll stops every running
        // tween, including pending pop-in, effect and finish callbacks that would use them.
        for (int i = 0; i < points.Length; i++)
        {
            Destroy(points[i]);
        }
        points = null;
        DOTween.KillAll();
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод соединения точек
    public void CentrPositionsLine(int index)
    {
        // Pins the end of the segment leading into point index, which starts at index - 1, or at
        // the last point when index is 0, onto that point; with 5 points, index 0 fixes
        // points[4]'s line on points[0].
        if(index == 0)
        {
            points[points.Length-1].GetComponent<LineRenderer>().SetPosition(1, new Vector3(points[index].transform.position.x, 
            points[index].transform.position.y, -1f));
        }
        else
        {
            points[index - 1].GetComponent<LineRenderer>().SetPosition(1, new Vector3(points[index].transform.position.x, 
            points[index].transform.position.y, -1f));
        }
        
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод замена точек, при изменении направления
    public void Takeover()
    {
        // Reverses the trace direction: point i gets number n - 1 - i, so with 5 points the old
        // first point 3 becomes 1.
        int j = points.Length-1;
        for(int i = 0; i < points.Length; i++)
        {
            points[i].GetComponent<Point>().Number = j;
            j--;
        }
        // The first point keeps its object but takes its new number; last becomes first - 1,
        // wrapping to countPoint - 1 when first is 0.
        firstPointNumber = points[firstPointNumber].GetComponent<Point>().Number;
        lastPointNumber = firstPointNumber-1;
        if(lastPointNumber == -1)
        {
            lastPointNumber = countPoint-1;
        }
        activeNumber = firstPointNumber+1;
        temp = new GameObject[points.Length];
        int count = 0;
        // Reverses the array so that points[k] again holds the point whose Number is k, which
        // CentrPositionsLine and Process index by.
        for(int i = points.Length-1; i >= 0 ; i--)
        {
            temp[count] = points[i];
            count++;
        }
        for(int i = 0; i < points.Length; i++)
        {
            points[i] = temp[i];
        }
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод конца игры
    private void FinishActive()
    {
        // Cleared first so Process does not start the sequence again.
        processFinish = false;
        AudioController.PlaySound(finishSound.clip);
        AudioController.StopMusic(music);

        // Reveals the picture by growing it from zero at full opacity; when that 1 s tween ends,
        // the points are hidden, the coin reward is paid and level advances, wrapping from 9 to 0.
        objectMal.transform.localScale = new Vector3(0f, 0f, 0f);
        objectMal.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
        objectMal.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            for (int i = 0; i < countPoint; i++)
            {
                points[i].SetActive(false);
            }
            MoneyController.Instance.AddCash(wallet, coin);
            level++;

            if (level > 9)
            {
                level = 0;
            }


            // Scales 1 to 1, so nothing changes visibly; it only waits 1.5 s plus 1 s before the
            // transition to the Contours scene.
            objectMal.transform.DOScale(new Vector3(1f, 1f, 1f), 1f).SetEase(Ease.OutBounce).SetDelay(1.5f).OnComplete(() =>
            {
                GameManager.Instance.LayoutTransition(GameManager.Scenes.Contours);
            });
        });
        
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод запуска эффектов
    private void Efects()
    {
        // Four tweens on process act as timers with delays of 0.2 + 0.5 × j seconds, that is 0.2,
        // 0.7, 1.2 and 1.7; each completion spawns one effect under background.
        int number = 4;
        float timeMove = 0.3f;
        float time = 0.2f;
        for (int j = 0; j < number; j++)
        {
            // Copies j so each closure keeps its own index, since all closures of a for loop share
            // its variable.
            int i = j;
            process.transform.DOMove(new Vector3(0f, 0f, 0f), timeMove).SetEase(Ease.OutCirc).SetDelay(time + (time +
            timeMove) * j).OnComplete(() =>
            {
                efects[i] = Instantiate(efectsFinish, new Vector3(Random.Range(-6f, 6f), Random.Range(3.6f, 0f),
                 -2f), Quaternion.identity) as GameObject;
                efects[i].transform.parent = background.transform;
            });
        }
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод включения/отключения коллайдеров
    private void ChackColliderPoint(bool value)
    {
        if(value)
        {
            for(int i = 0; i < countPoint; i++)
            {
                points[i].GetComponent<CircleCollider2D>().enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < countPoint; i++)
            {
                points[i].GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }
    //------------------------------------------------------------------------------------------------------------------------------------------------------
    //Метод активации эффектов точек
    public override void Process()
    {
        // Counts timeSp down after the pop-ins; see startGame.
        if (startGame)
        {
            timeSp -= 0.01f;
            if(timeSp <= 0f)
            {
                startGame = false;
            }
        }
        if (!finish)
        {
            // While a point is active, its line ends at the touch during a touch and collapses
            // back onto the point when the touch is released.
            if (activeNumber >= 0)
            {
                if (activeTouch)
                {
                    points[activeNumber].GetComponent<LineRenderer>().SetPosition(1, new Vector3(InputManager.Instance.GetTouchPosition().x,
                    InputManager.Instance.GetTouchPosition().y, -1f));
                }
                else
                {
                    points[activeNumber].GetComponent<LineRenderer>().SetPosition(1, new Vector3(points[activeNumber].transform.position.x,
                    points[activeNumber].transform.position.y, -1f));
                }
            }
        }
        else
        {
            // Colliders go off first, so no touch reaches the points during the finish sequence.
            if (processFinish)
            {
                ChackColliderPoint(false);
                Efects();
                FinishActive();
            }
        }

    }
}
