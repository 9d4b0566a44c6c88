/*
 * Network status values, a UInt16-backed table of protocol ids, and the IProtocol contract by
 * which protobuf-extensible messages write themselves to bytes, read from an MBinaryReader and
 * report their id.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace GameBase.Protocol
{
    #region 原始协议
    public enum ENetStatus
    {
        NO_NET = 0,
        WIFI,
        MOBILE,
    }
    #endregion

    #region 协议接口
    /// <summary>
    /// UInt16 backing keeps every id within 0 to 65535; each server request has its return one
    /// lower (7713 to 7712, 7715 to 7714).
    /// </summary>
    public enum EProtocolId : UInt16
    {
        //帐号类
        ACCOUNT_LOGIN_REQ = 7681,  //账号密码登陆
        PLATFORM_LOGIN_REQ = 7683,  //版的的debug账号登录
        SERVER_LIST_REQ = 7713,  //请求服务器信息[IN_DEV]
        SERVER_CHOOSE_REQ = 7715,  //请求选择服务器[IN_DEV]

        //临时定义
        LOGIN_RET = 7680,  //版本0登录	收//同时是所有协议渠道登录的返回协议
        SERVER_LIST_RET = 7712,  //服务器列表 [IN_DEV]
        SERVER_CHOOSE_RET = 7714,  //选择服务器结果 [IN_DEV]
    }


    /// <summary>
    /// 注意这是个接口
    /// </summary>
    public interface IProtocol : IExtensible
    {
        byte[] ToBytes();
        void FromBytes(MBinaryReader mbr);
        EProtocolId GetProtocolId();
    }
    #endregion
}
