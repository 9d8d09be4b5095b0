using UnityEngine;
using Xunit;

public class FlyerTests
{
    [Fact] public void Vult() { EnemyWorld.Walker<eVult>(10, 0, 5); }
    [Fact] public void Hummel() { EnemyWorld.Walker<eHummel>(10, 0, 6); }
    [Fact] public void Ghost() { EnemyWorld.Walker<eGhost>(10, 0, 4); }
}
