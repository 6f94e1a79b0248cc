/*
 * A ConditionalButtons subclass that adds no members of its own.
 */
using UnityEngine;

public class SocialConditionalButton : ConditionalButtons
{
}
