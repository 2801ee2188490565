/*
 * Condition that compares a stat's current value with a threshold. The stats system is cached on
 * awake. Each update reads the stat by wod id, widens the float threshold to double, and returns
 * Success when the chosen operation holds and Failure otherwise.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Basic.Math;
using PELSALIA.Millennium.Behaviors.Runtime;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using TaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus;

namespace PELSALIA.Millennium.Behaviors.Actions
{
    [TaskCategory("PlayerBase/Stats")]
    [TaskDescription("Compares the amount of stats with the received parameter")]
    [TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}PieChart.png")]
    public class StatAmountComparison : Conditional
    {
        [BehaviorDesigner.Runtime.Tasks.Tooltip("Compare stat value with amount to compare")]
        public IntComparison.Operation InputOperation = IntComparison.Operation.LessThan;
        
        public SharedInt InputStatWodId;
        public SharedFloat InputAmountToCompare;
        
        private MillenniumStatsSystem _statsSystem;

        public override void OnAwake()
        {
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
        }
        
        public override TaskStatus OnUpdate()
        {
            // Stat values are double, while the threshold is a float.
            double statValue = _statsSystem.GetStatValueById(InputStatWodId.Value);
            float amountToCompare = InputAmountToCompare.Value;
            return IsOperationFullfilled(statValue, amountToCompare, InputOperation) ?
                TaskStatus.Success :
                TaskStatus.Failure;
        }

        private static bool IsOperationFullfilled(double firstOperand, double secondOperand, IntComparison.Operation operation)
        {
            switch (operation)
            {
                case IntComparison.Operation.LessThan:
                    return firstOperand < secondOperand;
                case IntComparison.Operation.LessThanOrEqualTo:
                    return firstOperand <= secondOperand;
                case IntComparison.Operation.EqualTo:
                    // Mathf.Epsilon is the smallest positive float, so this tolerance amounts to
                    // exact equality. A stat of 100 against an amount of 100 passes, while 100.5
                    // against 100 fails.
                    return Math.Abs(firstOperand - secondOperand) < Mathf.Epsilon;
                case IntComparison.Operation.NotEqualTo:
                    // Succeeds for any difference larger than that tiny tolerance.
                    return Math.Abs(firstOperand - secondOperand) > Mathf.Epsilon;
                case IntComparison.Operation.GreaterThanOrEqualTo:
                    return firstOperand >= secondOperand;
                case IntComparison.Operation.GreaterThan:
                    return firstOperand > secondOperand;
                default:
                    // An operation value outside the six listed ones throws instead of failing the
                    // condition.
                    throw new ArgumentOutOfRangeException(nameof(operation), operation, null);
            }
        }
    }
}
