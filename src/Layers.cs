/*
 * Looks up four named physics layers once; NameToLayer returns -1 for undefined names.
 */
using UnityEngine;

public class Layers
{
    public static int Rocks = LayerMask.NameToLayer("Rocks");
    public static int DeadRocks = LayerMask.NameToLayer("DeadRocks");
    public static int Player = LayerMask.NameToLayer("Player");
    public static int Deadly = LayerMask.NameToLayer("Deadly");
}
