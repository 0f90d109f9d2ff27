-- The hospital database stand-in for the MySQL export target: the apply-sheet view that
-- ExternalViewBLL reads and updates (input-interface apply-view-name) and the result tables it
-- writes (output-interface db-table), with the account config/sys-integration-config.xml uses.
-- Loaded by start-mariadb.sh; running it again empties the tables.
DROP DATABASE IF EXISTS his;
CREATE DATABASE his CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pft'@'localhost' IDENTIFIED BY 'pft';
CREATE USER IF NOT EXISTS 'pft'@'127.0.0.1' IDENTIFIED BY 'pft';
GRANT ALL ON his.* TO 'pft'@'localhost';
GRANT ALL ON his.* TO 'pft'@'127.0.0.1';
USE his;

CREATE TABLE pftest_apply_record (
    id INT AUTO_INCREMENT PRIMARY KEY,
    patient_id VARCHAR(64), reg_type VARCHAR(16), reg_code VARCHAR(64),
    patient_name VARCHAR(64), sex VARCHAR(8), birthday DATETIME, height VARCHAR(16), weight VARCHAR(16),
    id_card VARCHAR(32), mobile VARCHAR(32), contact_address VARCHAR(255), occupation VARCHAR(64),
    apply_sheet_id VARCHAR(64), inspection_item_name VARCHAR(64), inspection_item_code INT,
    apply_dept_name VARCHAR(64), apply_doctor_name VARCHAR(64), apply_time DATETIME,
    apply_status INT DEFAULT 0, execute_status INT DEFAULT 0, archive_status INT DEFAULT 0,
    create_time DATETIME DEFAULT CURRENT_TIMESTAMP, update_time DATETIME DEFAULT CURRENT_TIMESTAMP
);
CREATE VIEW view_pftest_apply_record AS SELECT * FROM pftest_apply_record;

CREATE TABLE pftest_report_optimum (
    id INT AUTO_INCREMENT PRIMARY KEY,
    apply_sheet_id VARCHAR(64), reg_type VARCHAR(16), reg_code VARCHAR(64), inspection_item_code VARCHAR(8),
    patient_name VARCHAR(64), pf_report_time VARCHAR(32), doctor_opinion VARCHAR(255),
    best_fvc VARCHAR(16), best_fev1 VARCHAR(16), best_fev1fvc VARCHAR(16), best_pef VARCHAR(16),
    best_mvv VARCHAR(16), best_vc VARCHAR(16)
);
CREATE TABLE pftest_report_fvc_measured (
    id INT AUTO_INCREMENT PRIMARY KEY,
    apply_sheet_id VARCHAR(64), reg_type VARCHAR(16), reg_code VARCHAR(64), inspection_item_code VARCHAR(8),
    medication_status VARCHAR(16), pf_test_time VARCHAR(32), fvc VARCHAR(16), fev1 VARCHAR(16), pef VARCHAR(16)
);
CREATE TABLE pftest_report_mvv_measured (
    id INT AUTO_INCREMENT PRIMARY KEY,
    apply_sheet_id VARCHAR(64), reg_type VARCHAR(16), reg_code VARCHAR(64), inspection_item_code VARCHAR(8),
    pf_test_time VARCHAR(32), mvv VARCHAR(16), rr VARCHAR(16)
);
CREATE TABLE pftest_report_vc_measured (
    id INT AUTO_INCREMENT PRIMARY KEY,
    apply_sheet_id VARCHAR(64), reg_type VARCHAR(16), reg_code VARCHAR(64), inspection_item_code VARCHAR(8),
    pf_test_time VARCHAR(32), vc VARCHAR(16)
);
