/*
 * Maps scene names to an enum whose values are cast to build indices, so MainMenu must be build
 * index 0, Game 1 and Loading 2.
 */
using System;
using UnityEngine;

public static class Scenes
{
    public enum Index
    {
        Null = -1,
        MainMenu,
        Game,
        Loading
    }

    public static Index GetIndex(string value = "Null")
    {
        Index index = Index.Null;
        // Matching is exact and case-sensitive for the listed spellings only. "menu" gives
        // MainMenu and "GAME" gives Game, while "Menu " with a trailing space, or any other
        // string, gives Null.
        switch (value)
        {
            case "MainMenu":
            case "Menu":
            case "Intro":
            case "mainmenu":
            case "menu":
            case "intro":
            case "mainMenu":
            case "Mainmenu":
                index = Index.MainMenu; break;
            case "Game":
            case "game":
            case "GAME":
                index = Index.Game; break;
            case "Load":
            case "load":
            case "Loading":
            case "loading":
            case "Cargar":
            case "cargar":
            case "Cargando":
            case "cargando":
                index = Index.Loading; break;
            default: break;
        }

        return index;
    }

    public static string GetIndexName(Index value = Index.Null)
    {
        string name = "Null";
        // The inverse of GetIndex; Null and any unlisted value give "Null".
        switch (value)
        {
            case Index.MainMenu:
                name = "MainMenu";
                break;
            case Index.Game:
                name = "Game";
                break;
            case Index.Loading:
                name = "Loading";
                break;
        }

        return name;
    }
}
