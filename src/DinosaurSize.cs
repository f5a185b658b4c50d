/*
 * Lists dinosaur sizes from XLarge down to Small, in declaration order.
 */
using UnityEngine;

public enum DinosaurSize {
    XLarge,
    Large,
    Middle,
    Small,
}
