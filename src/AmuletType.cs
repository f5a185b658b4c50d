/*
 * Lists the amulet kinds, with Random alongside the four specific effects.
 */
using UnityEngine;

public enum AmuletType {
    Magnet,           //«Магическая магнитолла»
    Invincibility,    //«Волшебная неуязвимость»
    Keeper,           // «Сверхъестественный хранитель»
    Score2X,          //Счет х 2
    Random,           //Случайный
}
