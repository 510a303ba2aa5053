/*
 * Runs a card-matching minigame. Init starts music, resets positions and calls CreateCards, which
 * spawns ten cards per pile above each category, shuffles them and scatters them with DOTween
 * before re-enabling the categories. StartGame(num) disables the categories, lines up pile num in
 * a row and gives the target slots that pile's association sprites. Each frame, Process drags the
 * held CurrentCard to the touch point and checks whether it sits on its own target. Ten matches
 * trigger Finish and a cash reward, and Release destroys the spawned cards and effect.
 */
using UnityEngine;
using DG.Tweening;


public class Association : BaseController
{
    public static Association Instance;
    /// <summary>
    /// Per-pile data indexed by card number: arrayTransformObj[k] is the card numbered k and
    /// arraySpriteCards[k] is its face. arrayObjectCards holds the same cards in shuffled order.
    /// </summary>
    [System.Serializable]
    public  struct Cards
    {
         public Card[] arrayObjectCards;
         public Transform[] arrayTransformObj;
         public Sprite[] arraySpriteCards;
         public Sprite[] arraySpriteAsociationCards;

    }
    /// <summary>
    /// One entry per pile; CreateCards pairs entry i with arrayCategories[i], so arrayCategories
    /// needs at least as many elements.
    /// </summary>
    public Cards [] cards;
    public Transform scena;
    public Transform sc;
    public GameObject prafabCard;
    public Categoriya[] arrayCategories;

    private Card currentCard;
    /// <summary>
    /// Target slot k is where the card numbered k must be dropped; StartGame fills these from the
    /// chosen pile.
    /// </summary>
    public GameObject[] arraySpriteAssociationCards;
    /// <summary>
    /// Holds -1 when no card is held; StartGame and InclusionCard reset it to -1.
    /// </summary>
    private int numberActiveCard;
    private int numberActiveCategorie;

    private Vector2 vector2Temp = Vector2.zero;
    private Vector3 vector3Temp = Vector3.zero;

    /// <summary>
    /// Reset by CreateCards; reaching 10 ends the round through Finish.
    /// </summary>
    private int countCardIsConnected;
    public GameObject efectsFinish;
    private GameObject efects;
    public AudioSource music;
    public AudioSource soundsStart;
    public AudioSource soundsClick;
    public GameObject wallet;
    public GameObject coin;
    public ButtonController sounds_btn;
    public ButtonController music_btn;
    public AudioSource finish;
    void Awake()
	{
		Instance = this;
	}

	public Card CurrentCard
	{
		get { return currentCard; }
		set { currentCard = value; }
	}
	public int NumberActiveCard
	{
		get { return numberActiveCard; }
		set { numberActiveCard = value; }
	}
	public int NumberActiveCategorie
	{
		get { return numberActiveCategorie; }
		set { numberActiveCategorie = value; }
	}
    public void StartGame(int num)
    {
        AudioController.PlaySound(soundsStart.clip);
        IsActiveCategories(false);
        numberActiveCard = -1;
        float timeProcess = 0.5f;
        // Fed into DoMoveToLine's delay formula with timeProcess 0.5, this gives -1 + (-1 + 0.5) *
        // i, that is -1, -1.5, -2 and so on.
        float delay = -1f;
        // The row starts at x 5.0 and steps 1.1 left per card, so ten cards end at 5.0 - 9 * 1.1 =
        // -4.9.
        vector3Temp.x = 5.0f; vector3Temp.y = -2.6f;
        sc.DOMove(Vector2.zero, timeProcess).SetEase(Ease.OutQuint).SetDelay(0);
        DoMoveToLine(cards[num].arrayObjectCards, vector3Temp, timeProcess, delay);
        for (int i = 0; i < arraySpriteAssociationCards.Length; i++)
        {
            // Iterates over the target slots, so the chosen pile needs at least that many
            // association sprites.
            arraySpriteAssociationCards[i].GetComponent<SpriteRenderer>().sprite = cards[num].arraySpriteAsociationCards[i];
        }
    }

	GameObject CreateObject(GameObject prefab, Vector3 position, Transform parent)
	{
		GameObject temp = Instantiate (prefab, position, Quaternion.identity) as GameObject;
		// Parent is set after instantiation, so the world position is kept.
		temp.transform.parent = parent;
		return temp;
	}

    /// <summary>
    /// position is a copy, so the x and z changes stay local to this call.
    /// </summary>
    void DoMoveToLine(Card[] arrayObjects, Vector3 position, float timeProcess, float delay)
    {
        for (int i = 0; i < arrayObjects.Length; i++)
                {
                    position.z = i;
            arrayObjects[i].transform.DOMove(position, timeProcess).SetEase(Ease.OutQuint).SetDelay(delay + (delay + timeProcess) * i);
                    position.x -= 1.1f;
                }
    }

    /// <summary>
    /// Scatters each card up to 0.5 units sideways and 1.5 units vertically around position. It
    /// writes through the shared vector3Temp field.
    /// </summary>
    void DoMoveDown(Card[] arrayObjects, Vector3 position, float timeProcess, float delay)
    {
        for (int i = 0; i < arrayObjects.Length; i++)
        {
            vector3Temp.x = position.x + Random.Range(-0.5f, 0.5f);
            vector3Temp.y = position.y + Random.Range(-1.5f, 1.5f);
            vector3Temp.z = i;
            arrayObjects[i].transform.DOMove(vector3Temp, timeProcess).SetEase(Ease.OutQuint).SetDelay(delay + (delay + timeProcess) * i);
            // Shifts each card's current z by its index at once, before the tween runs.
            arrayObjects[i].transform.position += Vector3.forward * i;
        }
    }

	void CreateCards()
	{
        // The loop is fixed at three categories, independent of cards.Length.
        for (int i = 0; i < 3; i++)
        {
            arrayCategories[i].Active = false;
        }
        countCardIsConnected = 0;
        // Ten cards per row; InclusionCard's finish threshold and the target slots assume this
        // count.
        int count = 10; //количество предметов в ряду
		for (int i = 0; i < cards.Length; i++)
		{
			cards[i].arrayObjectCards = new Card[count];
			cards[i].arrayTransformObj = new Transform[count];
            Vector2 position = arrayCategories[i].gameObject.transform.position;
            // Cards spawn 5 units above their category and later fall into place through
            // DoMoveDown.
            position += Vector2.up * 5f;
            Transform tempParent = arrayCategories[i].gameObject.transform;
            vector3Temp = position;
    
            for (int k = 0; k < count; k++)
            {
                cards[i].arrayTransformObj[k] = CreateObject(prafabCard, vector3Temp, tempParent).transform;
                cards[i].arrayObjectCards[k] = cards[i].arrayTransformObj[k].gameObject.GetComponent<Card>();
                cards[i].arrayObjectCards[k].NumberCard = k;
                // The int overload of Random.Range excludes its maximum, so the tilt is -45 to 44
                // degrees.
                cards[i].arrayObjectCards[k].transform.Rotate(0, 0, Random.Range(-45, 45));
                cards[i].arrayObjectCards[k].SetSprite(cards[i].arraySpriteCards[k]);
            }
            // Shuffle reorders this array in place, while arrayTransformObj keeps number order,
            // which CheckAssociation and InclusionCard depend on.
            cards[i].arrayObjectCards = Shuffle(cards[i].arrayObjectCards);
		}
        // Scatters the cards after 0.3 s; the final true makes both delayed calls ignore
        // Time.timeScale.
        DOVirtual.DelayedCall(0.3f, delegate ()
        {
            float timeProcess = 0.05f;
            float delay = 0f;
            for (int i = 0; i < cards.Length; i++)
            {
                DoMoveDown(cards[i].arrayObjectCards, arrayCategories[i].transform.position, timeProcess, delay);
            }

        }, true);

        // Categories stay inactive until the scatter has had time to play, 0.8 s after creation.
        DOVirtual.DelayedCall(0.8f, delegate ()
        {
            for (int i = 0; i < 3; i++)
            {
                arrayCategories[i].Active = true;
            }

        }, true);
    }

	/// <summary>
	/// Swaps each position with a random index from 0 to Length - 1 and returns the same array it
	/// was given.
	/// </summary>
	public Card[] Shuffle(Card[] deck)
	{
		for (int i = 0; i < deck.Length; i++ )
		{
			Card tmp = deck[i];
			int r = Random.Range(0, deck.Length);
			deck[i] = deck[r];
			deck[r] = tmp;
		}
		return deck;
	}

    /// <summary>
    /// Every category must carry a BoxCollider2D, or GetComponent returns null here.
    /// </summary>
    public void IsActiveCategories(bool value)
    {
        for (int i = 0; i < arrayCategories.Length; i++)
        {
            arrayCategories[i].GetComponent<BoxCollider2D>().enabled = value;
        }
    }

    public void DoMove()
    {
        // Only a held card follows the touch; CurrentCard is set from outside through its
        // property.
        if (currentCard)
        {
            vector2Temp = InputManager.Instance.GetTouchPosition();
            Vector2 tempPos = currentCard.transform.position;
            currentCard.transform.position = vector2Temp;
        }
    }

    // Use this for initialization
    public override void Init()
    {     
        AudioController.PlayMusic(music, music.clip, true);
        sc.position = Vector2.up * -8;
        CreateCards();
        IsActiveCategories(true);
        numberActiveCategorie = -1;
        music_btn.Init(); sounds_btn.Init();
        wallet.transform.position = new Vector3(-8.87f, -2.27f, 0);
        coin.transform.position = new Vector3(-2.5f, 0, 0);
        coin.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Destroys the shuffled card objects and nulls their array; CreateCards rebuilds both arrays
    /// on the next Init.
    /// </summary>
    public override void Release()
    {
        int count = 10;
        for (int j = 0; j < cards.Length; j++)
        {
            for (int i = 0; i < cards[j].arrayObjectCards.Length; i++)
            {
                Destroy(cards[j].arrayObjectCards[i].gameObject);
            }
            cards[j].arrayObjectCards = null;
        }
        Destroy(efects);
    }

    public void Finish()
    {
        // Kept in efects so Release can destroy it.
        efects = Instantiate(efectsFinish, Vector2.zero, Quaternion.identity) as GameObject;
        AudioController.PlaySound(finish.clip);
        DOVirtual.DelayedCall(1.5f, delegate ()
        {
            // After 1.5 s, a layout transition is requested for the Association scene.
            GameManager.Instance.LayoutTransition(GameManager.Scenes.Association);
        }, true);
    }

    void InclusionCard(int num)
    {
        // Marks the held card done and drops the hold before counting, so the next Process moves
        // nothing.
        currentCard.isDeActive = true;
        currentCard = null;
        countCardIsConnected++;
        if(countCardIsConnected >= 10)
        {
            Finish();
            MoneyController.Instance.AddCash(wallet, coin);
        }
        // Uses numberActiveCard before it is reset to -1 below. The matched card snaps onto its
        // target and loses its collider, so it cannot be picked up again.
        cards[numberActiveCategorie].arrayTransformObj[numberActiveCard].GetComponent<Card>().BackToSortingLayer();
        cards[numberActiveCategorie].arrayTransformObj[numberActiveCard].GetComponent<BoxCollider2D>().enabled = false;
        cards[numberActiveCategorie].arrayTransformObj[numberActiveCard].transform.position = arraySpriteAssociationCards[numberActiveCard].gameObject.transform.position;
        numberActiveCard = -1;
    }

    void CheckAssociation()
    {
        // A match needs a selected category and a held card of it (a card of another pile shares
        // its numbers), and the card must lie within 0.5 units of its own target.
        if (currentCard && numberActiveCard >= 0 && numberActiveCategorie >=0 && currentCard.transform == cards[numberActiveCategorie].arrayTransformObj[numberActiveCard] && Vector2.Distance(arraySpriteAssociationCards[numberActiveCard].gameObject.transform.position, cards[numberActiveCategorie].arrayTransformObj[numberActiveCard].transform.position) < 0.5f)
        {
            // For example, a card 0.3 units from its target matches, while one 0.6 units away
            // keeps following the touch.
            InclusionCard(numberActiveCard);
            AudioController.PlaySound(soundsClick.clip);
        }
    }

    public override void Process()
    {
     // Moving first means the match check sees this frame's touch position.
     DoMove();
        CheckAssociation();
    }
}
