/*
 * Holds the playback settings: the current file, the play type name and the play list. Each setter
 * stores its value and raises a change under the property's name, so bindings to these properties
 * refresh.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace WFanManager.Base
{
    /// <summary>
    /// 播放设置：当前文件、播放方式和播放列表
    /// </summary>
    public class PlayFiles : ObservableObject
    {
        private PlayFile _CurrentFile;
        /// <summary>
        /// 当前播放文件
        /// </summary>
        public PlayFile CurrentFile
        {
            get { return _CurrentFile; }
            set { _CurrentFile = value; this.RaisePropertyChanged(() => CurrentFile); }
        }

        private string _PlayType;
        /// <summary>
        /// 播放方式，App.PlayTypeWay 的名称
        /// </summary>
        public string PlayType
        {
            get { return _PlayType; }
            set { _PlayType = value; this.RaisePropertyChanged(() => PlayType); }
        }

        private List<PlayFile> _PlayFileList;
        /// <summary>
        /// 播放列表
        /// </summary>
        public List<PlayFile> PlayFileList
        {
            get { return _PlayFileList; }
            // Only assigning a list raises a change; adding to or removing from the List already
            // held notifies no one.
            set { _PlayFileList = value; this.RaisePropertyChanged(() => PlayFileList); }
        }
    }
}
