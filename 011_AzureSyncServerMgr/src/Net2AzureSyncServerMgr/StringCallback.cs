/*
 * Defines a callback that receives a single string and returns nothing.
 */
namespace AccessOptions;

public delegate void StringCallback(string message);
