using UnityEngine;

/// <summary>
/// Controller of one layout: GameManager shows self and calls Init on entering, Process every frame
/// and Release on leaving.
/// </summary>
public class BaseController : MonoBehaviour {

	public GameObject self;

	public virtual void Init ()
	{
	}

	public virtual void Release ()
	{
	}

	public virtual void Process ()
	{
	}
}
