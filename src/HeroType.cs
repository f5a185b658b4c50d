/*
 * Lists the two heroes; Max is the default zero value.
 */
using UnityEngine;

public enum HeroType {
    Max,
    Lina,
}
