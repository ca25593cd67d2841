// Stand-in for the iTween animation plug-in: Hash builds the table of its arguments; the tweens
// animate what a renderer draws, and there is no renderer here, so they change nothing.
using System.Collections;
using UnityEngine;

public class iTween
{
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { }
    public static void FadeTo(GameObject target, Hashtable args) { }
    public static void FadeFrom(GameObject target, Hashtable args) { }
}
