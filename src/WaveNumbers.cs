/*
 * Holds one integer count per enemy kind; Serializable lets Unity store it and edit it in the
 * Inspector as a value type.
 */
using System;

[Serializable]
public struct WaveNumbers
{
    public int Spider;
    public int DustBunny;
    public int SockWorm;
    public int ComBat;
    public int Chatterbox;
    public int Tortoiseshell;
    public int Jester;
    public int Gool;
    public int ToothFairy;
    public int DustMonster;
}
