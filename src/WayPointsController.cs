/*
 * Supplies one of four fixed paths, each made of five Vector3 points that end at the origin. It
 * picks a path at random using one shared System.Random, and can avoid a path the caller passes
 * in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WayPointsController
{
    /// <summary>
    /// The two-argument Vector3 constructor sets z to 0, so every point lies in the z = 0 plane.
    /// </summary>
    private static readonly List<Vector3[]> Pathes = new List<Vector3[]>
    {
        new[]
        {
            new Vector3(-6.1f, -11.2f),
            new Vector3(-24.3f, -0.7f),
            new Vector3(-19.7f, 19.8f),
            new Vector3(5.3f, 20.2f),
            Vector3.zero
        },
        new[]
        {
            new Vector3(13, -9.7f),
            new Vector3(23.2f, 7.1f),
            new Vector3(9.6f, 21.2f),
            new Vector3(-4.8f, 9.5f),
            Vector3.zero
        },
        new[]
        {
            new Vector3(20.9f, 4.8f),
            new Vector3(6.4f, 22.3f),
            new Vector3(-10.7f, 14.4f),
            new Vector3(-11.6f, -2.5f),
            Vector3.zero
        },
        new[]
        {
            new Vector3(15.2f, -21.3f),
            new Vector3(1.5f, -32.9f),
            new Vector3(-16.8f, -28.1f),
            new Vector3(-14.6f, -11.9f),
            Vector3.zero
        }
    };

    /// <summary>
    /// A single generator, shared by all calls and seeded once when the class initializes.
    /// </summary>
    private static readonly System.Random Rnd = new System.Random();

    public static Vector3[] GetRandomPath(Vector3[] exceptPath = null)
    {
        Vector3[] path;

        var count = 0;
        // Always draws at least 50 times and keeps only the last draw; after that it stops at the
        // first draw that is not exceptPath. Arrays compare by reference, so only an array that
        // this method returned earlier is excluded. With exceptPath null, the loop ends after
        // exactly 50 draws.
        do
        {
            var i = Rnd.Next(Pathes.Count);
            path = Pathes[i];
            count++;
        } while (count < 50 || path == exceptPath);

        // Returns the stored array itself, so writing into it changes that path for all later
        // callers.
        return path;
    }
}
