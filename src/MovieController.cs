/*
 * Plays a movie full screen on black, aspect-fitted, and stops on any input.
 */
using UnityEngine;

public class MovieController : MonoBehaviour
{
    public static void PlayMovie(string szPath)
    {
		Handheld.PlayFullScreenMovie(szPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
    }
}
