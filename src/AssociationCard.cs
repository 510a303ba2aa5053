/*
 * An InputBase-derived component that declares no members of its own.
 */
using UnityEngine;

public class AssociationCard : InputBase
{
}
