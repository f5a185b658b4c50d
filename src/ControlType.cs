/*
 * Lists four control directions plus None, the default zero value.
 */
using UnityEngine;

public enum ControlType {
    None,
    Up,
    Left,
    Right,
    Down,
}
