/*
 * Adds nothing to Obstacle, so it keeps the base player-trigger broadcasts.
 */
using UnityEngine;

public class LayingTree : Obstacle {

}
