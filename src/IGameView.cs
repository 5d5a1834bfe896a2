/*
 * Defines two game-screen notification sets: an older one for tower selection, waves and game end,
 * and a newer one adding tutorial windows, gold, creeps and drag-building.
 */
using UnityEngine;

public interface IGameView
{
    void SelectTower(float x, float y, float z);

    void NewWave(int wave);

    void GameOver(bool isWin);
}

public interface IGameViewNew
{
    void TipWindowClosed(int window);

    void NewWave(int wave);

    void NewTowerBuilt(int tower);

    void NewGold(int gold);

    void GameOver(bool isWin);

    void CreepDead(int creep);

    void BeginDragBuild(int tower);

    void EndDragBuild(int tower, bool isBuiltSuccess);
}
