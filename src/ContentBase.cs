/*
 * Empty class; it declares no members and adds nothing beyond object.
 */
using UnityEngine;

public class ContentBase {
}
