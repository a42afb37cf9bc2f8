/*
 * Uses the enemy's state table and behaviour unchanged, adding nothing.
 */
using System;

[Serializable]
public class AIAnimation_Shield : AIAnimation_Enemy
{
}
