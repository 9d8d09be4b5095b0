using UnityEngine;
using Xunit;

public class WalkerTests
{
    [Fact] public void Ant() { EnemyWorld.Walker<eAnt>(); }
    [Fact] public void Turtle() { EnemyWorld.Walker<eTurtle>(); }
    [Fact] public void Anubis() { EnemyWorld.Walker<eAnubis>(); }
    [Fact] public void Scorpion() { EnemyWorld.Walker<eScorpion>(); }
    [Fact] public void Mummy() { EnemyWorld.Walker<eMummy>(); }
    [Fact] public void Boar() { EnemyWorld.Walker<eBoar>(12, 20); }
    [Fact] public void Bear() { EnemyWorld.Walker<eBear>(); }
    [Fact] public void Goldbug() { EnemyWorld.Walker<eGoldbug>(); }
    [Fact] public void Spider() { EnemyWorld.Walker<eSpider>(6); }
    [Fact] public void Monkey() { EnemyWorld.Walker<eMonkey>(); }
}
