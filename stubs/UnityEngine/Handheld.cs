// Stand-in for the Unity engine's Handheld: full-screen movies are recorded and printed (a device would play them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Handheld
    {
        public static readonly List<string> PlayedMovies = new List<string>();

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            PlayedMovies.Add(path);
            Console.WriteLine("PlayFullScreenMovie: " + path);
            return true;
        }
    }
}
