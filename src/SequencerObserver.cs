/// <summary>
/// Two interfaces with the same OnStep callback taking previous step, current step and step count.
/// </summary>
public interface SequencerObserver
{
	void OnStep(int previousStep, int currentStep, int stepCount);
}

public interface DSPSequencerObserver
{
	void OnStep(int previousStep, int currentStep, int stepCount);
}
