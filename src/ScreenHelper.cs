/*
 * Sets the screen resolution, either keeping the current full-screen mode or with one given.
 */
using UnityEngine;

/// <summary>
/// Resolucao da tela.
/// </summary>
public static class ScreenHelper
{
    public static void SetResolution(int largura, int altura)
    {
        Apply(largura, altura, Screen.fullScreen);
    }

    public static void Apply(int largura, int altura, bool telaCheia)
    {
        Screen.SetResolution(largura, altura, telaCheia);
    }
}
