/*
 * ArmyCarAI2's steps of an attack: choose an approach point, drive there, fight in position.
 */
public enum ArmyCarAIState { Stop, Approach, InPosition }
