/*
 * Declares two contracts: reacting to an explosion position, and spawn/unspawn hooks.
 */
using UnityEngine;

//可以被爆炸炸到
public interface IBeBomb
{
    void BeBomb(Vector3 pos);
}

//池中可重用的对象
public interface IReusable {
    void OnSpawn();
    void OnUnSpawn();
}
