using System;
using System.Collections.Generic;
using System.Text;

namespace LiveVideoDownload.view.VideoCrop
{
    /// <summary>
    /// Reads the records of one TimeLimit-long window from a text file.
    /// </summary>
    public class VideoCropRecordData
    {
        public int TimeLimit { get; set; }


        public string WriteDate { get; set; }

        public int Count { get; set; }

        public List<VideoCropRecordDataItem> Datas = new List<VideoCropRecordDataItem>();

        /// <summary>
        /// currInfoPostion selects the window that starts at currInfoPostion * TimeLimit seconds.
        /// </summary>
        public VideoCropRecordData(String fn,int currInfoPostion=0)
        {

            // A null or absent file yields no records, with TimeLimit 0 and WriteDate null.
            if (fn == null || !System.IO.File.Exists(fn))
            {
                this.Datas = new List<VideoCropRecordDataItem>();
                this.TimeLimit = 0;
                this.Count = 0;
                return;
            }
            System.IO.StreamReader _reader = new System.IO.StreamReader(fn, System.Text.Encoding.Default);
            String strLine;

            int _lineIndex = 0;
            while ((strLine = _reader.ReadLine()) != null)
            {


                _lineIndex += 1;
                if (_lineIndex < 4)
                {
                    continue;
                }
                if (_lineIndex == 4)
                {
                    this.WriteDate = strLine;
                    continue;
                }
                if (_lineIndex == 5)
                {
                    //时间长度
                    this.TimeLimit = int.Parse(strLine);
                    continue;
                }

                // Each data row is tab-separated: seconds, date, online count. Columns past the
                // third are ignored.
                var columns = strLine.Split('\t');

                if (columns.Length < 3)
                {
                    continue;
                }

                var sec = int.Parse(columns[0]);
                var _startSec = currInfoPostion * this.TimeLimit;
                var _endSec = (currInfoPostion + 1) * this.TimeLimit;
                // The window is half-open. With TimeLimit 600 and position 2, seconds 1200 to 1799
                // are kept. With TimeLimit 0 every row is skipped, so the division below never
                // sees zero.
                if (_startSec > sec || _endSec <= sec)
                {
                    continue;
                }
                var segment = sec / this.TimeLimit;
                // segment*TimeLimit equals the window start, so the stored second is relative. Row
                // 1250 is stored as 50.
                VideoCropRecordDataItem record = new VideoCropRecordDataItem(sec- segment*this.TimeLimit, columns[1], columns[2]);
                this.Datas.Add(record);
                this.Count += 1;

            }
            _reader.Close();
            _reader.Dispose();
        }
    }


    public class VideoCropRecordDataItem
    {
        public string sdate;
        public int sec;
        public string online;

        public VideoCropRecordDataItem(int sec,string sdate, string online)
        {
            this.sdate = sdate;
            this.sec = sec;
            this.online = online;
       }
    }
}
