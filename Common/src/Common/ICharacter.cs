/*
 * Contract for a character model. SetModelRes or SetModelConfig says what to build, the Register
 * methods subscribe to skeleton, model and parts events, AddParts, DelParts, ShowParts and
 * HideParts edit the parts, and Release and Load act on the whole character.
 */
using System;
using System.Collections.Generic;
namespace Common
{
    public interface ICharacter
    {

        /// <param name="parts">默认换装部件</param>
        void SetModelRes(string resName,List<string> parts=null);

        void SetModelConfig(string json);

        /// <summary>
        /// 注册Skeleton数据加载完成
        /// </summary>
        void RegisterSkeletonLoaded(Action skeletonLoaded);

        void RegisterModelLoaded(Action<int> modelLoaded);

        /// <summary>
        /// 注册当部件更新完成
        /// </summary>
        void RegisterPartsUpdated(Action<int> characterUpdateFinish);

        /// <summary>
        /// 注册所有部件更新完成
        /// </summary>
        void RegisterAllPartsUpdateOK(Action allCharacterUpdateFinish);
        void AddParts(List<(string part, string path)> addElements, int dressId);
        void DelParts(List<string> delElements);
        void ShowParts(List<string> showParts);
        void HideParts(List<string> hideParts);
        void Release();
        void Load();
    }

    
}
