// Stand-in for the ad service: a scene singleton that shows no ad and writes one line when one is
// asked for.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowAd(string placement)
    {
        Console.WriteLine("ad: asked for, none shown");
    }
}
