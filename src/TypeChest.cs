/*
 * Chest kinds whose underlying values are 3600, 10800 and 18000.
 */
using UnityEngine;

public enum TypeChest
{
    Wood = 1*3600,
    Iron =  3*3600,
    Gold = 5*3600
 
}
