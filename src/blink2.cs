/*
 * Reuses every sprite field and blink behaviour of blink, adding nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class blink2 : blink
{

}
