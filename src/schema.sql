-- Tables that PosDBProc and OrderPaymentProc read and write.

-- 接口参数: VAL1 商户号, VAL3 商户SM2私钥, VAL4 平台公钥, VAL5 商户名称, VAL6 SM4密钥
CREATE TABLE IF NOT EXISTS POS_INTERFACE (
    FDBH      integer      NOT NULL,
    ID        integer      NOT NULL,
    NAME      varchar(100),
    APPKEY    varchar(64),
    APPSECRET varchar(512),
    URL       varchar(512),
    VAL1      varchar(512),
    VAL2      varchar(512),
    VAL3      varchar(512),
    VAL4      varchar(512),
    VAL5      varchar(512),
    VAL6      varchar(512),
    PRIMARY KEY (FDBH, ID)
);

-- 收款机与银行终端号
CREATE TABLE IF NOT EXISTS SKT (
    SKTNO        varchar(20) PRIMARY KEY,
    ABC_TERMINAL varchar(20)
);

-- 支付记录: 金额单位元
CREATE TABLE IF NOT EXISTS ORDER_PAYMENT_O2O (
    ID            serial PRIMARY KEY,
    ORDERNO       varchar(64),
    PAYCODE       varchar(20),
    SKTNO         varchar(20),
    JLBH          varchar(20),
    JYTYPE        varchar(20),
    SCANCODE      varchar(20),
    GUID          varchar(32),
    TRANSACTIONID varchar(64),
    OUTTRADENO    varchar(64),
    PAY_AMOUNT    numeric(12,2),
    PAY_YHJE      numeric(12,2),
    PAY_YHJE_SHOP numeric(12,2),
    PAY_TIME      varchar(14),
    STATUS        varchar(2)
);
