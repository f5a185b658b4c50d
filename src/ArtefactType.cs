/*
 * Names the items used by incubators. Each entry's comment pairs it with a prefab name. Members
 * keep declaration order, so watch is 0 and each later entry counts up by one. Reordering or
 * inserting entries changes the underlying value of every member after that point.
 */
using UnityEngine;

//Все названия предметов для инкубаторов, изначально названия скринов
public enum ArtefactType {
    watch,          //Ornament.prefab
    pincenez,       //PincenezHero_variant.prefab
    bowandarrow,    //Bow_arrow_variant.prefab
    apple,          //Apple_dad.prefab
    slingshot,      //Slingshots.prefab
    wristband,      //Wristband.prefab
    compass,        //Kompass.prefab
    knife,          //Knife_variant.prefab
    package,        //Package_variant.prefab
    torch,          //Torch_variant.prefab
    blueberry,      //Little-blueberry_variant.prefab
    raspberry,      //raspberry
    hammer,         //Hammer_variant.prefab
    axe,            //Axe_variant.prefab
    book,           //Mystery_book_variant.prefab
    tooth,          //Dinosar_bone_variant.prefab
    basket,         //Basket.prefab
    snowboard,      //snowboard_variant.prefab
    phone,          //Phpne.prefab
    lamp,
    belt,           //Belt.prefab
    spear,          //Spear.prefab
    microscope,     //Microskup.prefab
    rope,           //Rope.prefab
    strawberry,     //Strawberry.prefab
    purse,          //Purse.prefab
    bag,            //Bag.prefab
}
