/*
 * Declares callback types for no argument, a pebble, or one or two generic arguments.
 */
using UnityEngine;

public delegate void VoidDelegate();
public delegate void PebbleDelegate(Pebble pebble);
public delegate void TemplateDelegate<T>(T obj);
public delegate void TemplateDelegate<T,D>(T obj1, D obj2);
