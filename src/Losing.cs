/*
 * Inherits all HoleEnd behaviour unchanged, giving it a distinct component type.
 */
using UnityEngine;

public class Losing : HoleEnd {
}
