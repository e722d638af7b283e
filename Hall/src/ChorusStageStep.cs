/// <summary>
/// Values are implicit 0 to 4, so each StepN has the value N, for example Step3 is 3.
/// </summary>
public enum ChorusStageStep
{
    None,
    Step1,
    Step2,
    Step3,
    Step4,
    // The stages the chorus messages name: a song counting down, being sung, over.
    Ready = Step2,
    Playing = Step3,
    End = Step4,
}
