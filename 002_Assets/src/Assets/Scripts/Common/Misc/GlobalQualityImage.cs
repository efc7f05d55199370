/*
 * Static-instance holder of quality frame sprites indexed by rank; GetImage returns null for a
 * rank outside the list rather than throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalQualityImage : MonoBehaviour
{
    public static GlobalQualityImage Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public List<Sprite> myImages;

    public Sprite GetImage(int rank)
    {
        if (rank < 0 || rank >= myImages.Count)
        {
            return null;
        }
        return myImages[rank];
    }
}
