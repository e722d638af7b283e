/*
 * Stage guide contract: a need check, a guide step and a finish step.
 */
using Cinemachine;

public interface IStageGuide
{
    bool IsNeedGuide();
    void Guide();
    void FinishGuide();
}
