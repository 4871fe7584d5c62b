/*
 * Prints the current scene as text lines for the screen command: UI texts and images that are not
 * fully transparent and lie on screen, every slider, the on-screen buttons, then the ball and each
 * platform in PlatformManager order. Objects are named by their slash-joined hierarchy path.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prints what a player sees: the visible texts, images and buttons, the ball and the platforms.
/// </summary>
public static class Screenshot
{
    private static string path(Transform i_Transform)
    {
        // Joins names from the root down, as in Canvas/Score/ScoreText.
        return i_Transform.parent == null ? i_Transform.name : path(i_Transform.parent) + "/" + i_Transform.name;
    }

    /// <summary>
    /// UI lies in screen pixels: what is slid past the left or right edge is out of sight.
    /// </summary>
    private static bool onScreen(Component i_Component)
    {
        // Only x is tested; y may be anywhere.
        return i_Component.transform.position.x >= 0 && i_Component.transform.position.x < Screen.width;
    }

    public static void Print()
    {
        // Other Graphic kinds and images without a sprite print nothing; a button's own Image
        // prints here too.
        foreach (Graphic graphic in UnityEngine.Object.FindObjectsOfType<Graphic>().Where(graphic => graphic.color.a > 0 && onScreen(graphic)))
        {
            if (graphic is Text text)
            {
                Console.WriteLine($"text {path(text.transform)}: {text.text}");
            }
            else if (graphic is Image image && image.sprite != null)
            {
                Console.WriteLine($"image {path(image.transform)}: {image.sprite.name}");
            }
        }

        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            // Sliders print whatever their alpha or position, with the value to two decimals.
            Console.WriteLine($"slider {path(slider.transform)}: {slider.value:F2}");
        }

        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>().Where(onScreen))
        {
            Console.WriteLine($"button {path(button.transform)}");
        }

        BallPlayer ball = UnityEngine.Object.FindObjectOfType<BallPlayer>();
        if (ball != null)
        {
            // The first active skin child names the skin, or none if no child is active.
            GameObject skin = ball.Skins.FirstOrDefault(candidate => candidate.activeSelf);
            Vector3 position = ball.transform.position;
            Console.WriteLine($"ball {position.x:F2} {position.y:F2} {position.z:F2} scale {ball.transform.localScale.x:F2} skin {(skin == null ? "none" : skin.name)}");
        }

        PlatformManager platformManager = UnityEngine.Object.FindObjectOfType<PlatformManager>();
        // Without a PlatformManager, as in the Loader scene, no platform lines print.
        foreach (Platform platform in platformManager == null ? new Platform[0] : platformManager.PlatformsOrder.ToArray())
        {
            Vector3 position = platform.transform.position;
            string spawns = string.Join(", ", platform.Spawns.Select(spawn => $"{spawn.SpawnName} z {spawn.transform.position.z:F1}"));
            Console.WriteLine($"platform {platform.name} {position.x:F2} {position.y:F2} {position.z:F2}: {spawns}");
        }
    }
}
