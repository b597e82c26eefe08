/*
 * The kinds of order that an MCommand carries to an AI unit.
 */
public enum MCommandType { Nothing, Attack, Flee }
