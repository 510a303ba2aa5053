/*
 * A Unity component with one public method, DoMoveCarts, that takes no arguments.
 */
using UnityEngine;

public class AssociationAnimations : MonoBehaviour {

    public void DoMoveCarts()
    { }
}
