using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Структура локации, содержит два компонета: препятствия и сегменты
/// </summary>
[Serializable]
public class PLocation
{
    /// <summary>
    /// Each location keeps its own obstacle and segment prefab sets.
    /// </summary>
    public PLBObstacles Obstacles;   // список препятсвий
    public PLBSegments Segments;  // список сегментов
}

/// <summary>
/// Список возможных препятствий 
/// </summary>
[Serializable]
public class PLBObstacles
{
    /// <summary>
    /// Field names match PObstacleType members, which decide the death animation on impact.
    /// </summary>
    public List<Transform> Point;
    public List<Transform> HM;
    public List<Transform> V12;
    public List<Transform> V2;
    public List<Transform> V23;
    public List<Transform> HB;
}


/// <summary>
/// Список возможных сегментов-платформ, из которых строится мир
/// </summary>
[Serializable]
public class PLBSegments
{
    public List<Transform> Simple;
    /// <summary>
    /// Hole, L12, L13, L23 and Gate segments count as falls, ending in "fall" in Canyon and "drown"
    /// elsewhere.
    /// </summary>
    public List<Transform> Hole;
    public List<Transform> L12;
    public List<Transform> L23;
    public List<Transform> L13;
    public List<Transform> LEnd;
    public List<Transform> Gate;
}

/// <summary>
/// Префабы амулетов
/// </summary>
[Serializable]
public class AmuletPrefabs
{
    public Transform Magnet;
    public Transform Score2X;
    public Transform Invincible;
    public Transform Keeper;
}

/// <summary>
/// Префабы динозавтриков
/// </summary>
[Serializable]
public class DinosaurPrefabs
{
    /// <summary>
    /// Trispike, Vico and Luci are obstacle types with their own death handling; Ovi has none.
    /// </summary>
    public Transform Trispike;
    public Transform Vico;
    public Transform Luci;
    public Transform Ovi;
}


/// <summary>
/// Список локаций для игры
/// </summary>
[Serializable]
public class LocationPrefabs
{
    public PLocation Jungle; // джунгли
    public PLocation Cave;   // пещера
    public PLocation Canyon; // каньон
}
