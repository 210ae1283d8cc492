/*
 * Hut subclass that adds nothing and behaves exactly as Hut.
 */
using UnityEngine;

public class HutEndless : Hut {

}
