/*
 * Exchanges records of one data type with a server: Push sends a metadata list, and Pull fetches
 * one page from a timestamp.
 */
using System;
using System.Collections.Generic;
using DataSync.DataSource;

namespace DataSync.Synchronizer
{
    public interface IDataServer {

        Dictionary<String, Object> Push(List<MetaData> dataList, Type dataType, IDataSource dataSource, String clientId);

        List<MetaData> Pull(Int64 timestamp, int page, Type dataType, IDataSource dataSource, String clientId);
    }
}
