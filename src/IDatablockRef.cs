/*
 * Defines a reference that stores a path and resolves to a Unity object.
 */
using System;
using UnityEngine;

public interface IDatablockRef
{
    void SetPath(string path);

    UnityEngine.Object GetObject();

    string GetPath();
}
