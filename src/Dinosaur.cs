using UnityEngine;

/// <summary>
/// Base of the prototype's dinosaurs (SmallDinosaur, XLargeDinosaur).
/// </summary>
public class Dinosaur : MonoBehaviour
{
}
