/*
 * Concrete stats controller that adds nothing and takes all of its behavior from
 * StatsControllerImplBase.
 */
using UnityEngine;

public class StatsControllerImpl : StatsControllerImplBase
{
}
