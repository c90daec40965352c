Ending 02
end()
