/*
 * Runs the guest simulator for 120 seconds and checks that it played two rounds, counted them in
 * its GUI label and in MasterDataSaver, and appended a San Francisco row to MyTest.txt. The stop
 * button then clears the static isSimulating flag.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SimulatorTests
{
    [Fact]
    public void TheSimulatorPlaysAndCountsRoundsUntilStopped()
    {
        Game.Start();
        Game.Send("Simulator", "StartSimulationAsGuest");
        Host.Wait(120);
        simulatorScript simulator = Object.FindObjectOfType<simulatorScript>();
        Assert.Equal(2, simulator.simulator_iterationNumber);
        Assert.Contains("iteration 2", Engine.GuiLabels);
        Assert.Equal(2, MasterDataSaver.cardsPlayed);
        Assert.Equal(2, MasterDataSaver.level);
        string[] rows = File.ReadAllLines("MyTest.txt");
        Assert.StartsWith("San Francisco\t\t2\t", rows[rows.Length - 1]);
        Game.Tap("stop Simulation");
        Assert.False(simulatorScript.isSimulating);
        Game.NoErrors();
    }
}
